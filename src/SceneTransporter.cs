using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Every scene change resets Time.timeScale to 1 so a pause set in the previous scene does not
/// carry over.
/// </summary>
public class SceneTransporter : MonoBehaviour
{
    //Go to game scene function
    public void GoToGame()
    {
        SceneManager.LoadScene("GAME");
        Time.timeScale = 1f;
    }

    //Go to selectStage scene function
    public void GoToSelectStage()
    {
        SceneManager.LoadScene("SELECTSTAGE");
        Time.timeScale = 1f;
    }

    //Go to Back SelectScene When Win
    public void BackSelectStageWhenWin()
    {
        // The merge runs right away, but clearing temp waits 0.5 seconds, so the clear happens
        // after the merge has read the temp values.
        SceneManager.LoadScene("SELECTSTAGE");
        PlayerBaseManager.Instance.MergeCoin();
        // This coroutine belongs to this object, so it stops if the object is destroyed by the
        // scene load; the clear then never runs.
        StartCoroutine(ResetTemp());
        Time.timeScale = 1f;
    }

    //Go to intro scene
    public void GoToIntro()
    {
        SceneManager.LoadScene("INTRO");
        Time.timeScale = 1f;
    }

    //Open Rate Link
    public void OpenRateLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
    }

    //Go to the target scene
    public void GoToTargetScene()
    {
        // Goes through the loading screen, which loads the scene name set on LoadingScene, not a
        // name passed here.
        LoadingScene.Instance.ActiveLoadingUI();
        Time.timeScale = 1f;
    }

    public void RebuildSceneActive()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1f;
    }

    //Reset temp after merger
    IEnumerator ResetTemp()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerBaseManager.Instance.ClearTemp();
    }
}
