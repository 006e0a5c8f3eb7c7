/*
 * Loading screen for sceneName. OnInit hides it and picks a random tip, plus a background indexed
 * by the player's unlocked stage. ActiveLoadingUI starts an asynchronous load with activation held
 * back, and OnPlaying copies load progress onto the bar. When progress reaches 0.9, FinishLoading
 * waits one second, fills the bar and lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : SpecialComponentBase
{
    private AsyncOperation asyn;
    private bool isLoading;

    public string sceneName;

    public GameObject uiLoading;
    public Image barLoading;
    public Image imgBackground;
    public Text txtTip;
    public string[] tipList;
    public Sprite[] backgroundList;

    //Safe singleton
    private static LoadingScene mInstance = null;

    /// <summary>
    /// Found in the scene on first access and cached; it is null if no LoadingScene exists.
    /// </summary>
    public static LoadingScene Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType(typeof(LoadingScene)) as LoadingScene;
            }
            return mInstance;
        }
    }

    protected override void OnInit()
    {
        uiLoading.SetActive(false);

        if (tipList.Length>0)
        {
            // Only the entry at chosenIndex is used. A null entry keeps the tip text already in
            // place.
            int chosenIndex = Random.Range(0, tipList.Length);
            for (int i=0;i<tipList.Length;i++)
            {
                if (i==chosenIndex)
                {
                    if (tipList[i]!=null)
                    {
                        txtTip.text = tipList[i];
                    }
                }
            }
        }

        //choose background;
        if (backgroundList.Length>0)
        {
            for (int i=0;i<backgroundList.Length;i++)
            {
                // The background at index stageUnlocked is used and tinted gray. A stage beyond
                // the array, or a null sprite, leaves the current sprite.
                if (i == PlayerBaseManager.Instance.playerInfo.stageUnlocked)
                {
                    if (backgroundList[i]!=null)
                    {
                        imgBackground.sprite = backgroundList[i];
                        imgBackground.color = Color.gray;
                    }
                }
            }
        }
    }

    protected override void OnPlaying()
    {
        if (isLoading)
        {
            barLoading.fillAmount = asyn.progress;

            // While allowSceneActivation is false, Unity holds progress at 0.9, so this check
            // marks a finished load.
            if (asyn.progress == 0.9f)
            {
                StartCoroutine(FinishLoading());
            }
        }
    }

    //Load target scene
    public void ActiveLoadingUI()
    {
        isLoading = true;
        uiLoading.SetActive(true);
        asyn = SceneManager.LoadSceneAsync(sceneName);
        // Activation is held back so the bar can show completion before the scene switches.
        asyn.allowSceneActivation = false;

    }

    IEnumerator FinishLoading()
    {
        yield return new WaitForSeconds(1f);
        barLoading.fillAmount = 1f;
        // The bar is filled first, then activation is allowed, then isLoading is cleared to stop
        // further progress updates.
        asyn.allowSceneActivation = true;
        isLoading = false;
    }
}
