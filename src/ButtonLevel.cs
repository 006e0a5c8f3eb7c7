/*
 * Level-select button. On start it compares its index with the player's highest unlocked level to
 * show itself as current, playable or locked. When pressed it saves the chosen level, then starts
 * the asynchronous scene load through LoadingScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;


public class ButtonLevel : MonoBehaviour
{
    public int idButton;
    public TextMeshProUGUI txtLevelDisplay;
    public GameObject buttonBlocker;

    public GameObject iconSelected;

    private void Start()
    {

        // Only the button whose index equals the highest unlocked level centres the main camera on
        // itself, with z kept at -10.
        if (idButton == PlayerBaseManager.Instance.playerInfo.levelUnlocked)
        {
            Camera.main.transform.position = new Vector3(transform.position.x,transform.position.y,-10f);
            iconSelected.SetActive(true);
        }
        else
        {
            iconSelected.SetActive(false);
        }

        // Every index up to and including the unlocked level is playable. With levelUnlocked 3,
        // buttons 0 to 3 open and button 4 onward stay blocked.
        if (idButton<= PlayerBaseManager.Instance.playerInfo.levelUnlocked )
        {
            buttonBlocker.SetActive(false);
            // Indices are zero-based, so button 0 displays "1".
            txtLevelDisplay.text = (idButton + 1).ToString();
        }
        else
        {
            buttonBlocker.SetActive(true);
            txtLevelDisplay.text = " ";
        }
        
    }

    public void OnPointerDown()
    {
        // The selection is saved before the load starts, so the next scene reads the chosen level
        // from saved player data.
        PlayerBaseManager.Instance.playerInfo.levelSelected = idButton;
        PlayerBaseManager.Instance.SaveData();
        LoadingScene.Instance.ActiveLoadingUI();
        SoundEffectManager.Instance.PlaySoundEffect(SingletonSoundEffect.ButtonEvent,0, 0.5f);
        Time.timeScale = 1f;
        FBManager.Instance.FbLogLevelSelected(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }
}
