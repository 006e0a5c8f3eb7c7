/*
 * Handles a match's bookkeeping through a lazily found singleton: key count, displayed gems,
 * revival and level flow. A restart raises GAMENEWLEVEL, respawns the level, refreshes the HUD and
 * logs analytics; the temporary gem data is cleared 0.2 s later. Replay and next level first merge
 * the collected gems into saved coins. Revival either spends saved coins or takes the video path,
 * then raises REBORNCHARACTER. On GAMEOVER, the gems collected during the run are discarded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMatchManager : MonoBehaviour {
    private int levelCurrent;
    public int idCharacterTypeActive;
    public bool mcFaceRight;
    public Vector3 mcLocal;

    public int keyNumberNeed;
    public int keyCollected;

    public Vector3 rebornLocal;

    public Text txtKeyCollected;
    public Text txtGemCollected;
    public Text txtRebornGemNotify;

    //singleton
    private static GameMatchManager mInstance = null;
    public static GameMatchManager Instance {
        get {
            // if instance is null try finding it
            if (mInstance == null) {
                mInstance = GameObject.FindObjectOfType<GameMatchManager>();
            }
            return mInstance;
        }
    }

    #region Start Function
    void Start() {
        DisplayGem();
        txtRebornGemNotify.text = " ";
        //event
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ClearWithReborn;
    }

    void ClearWithReborn(GameMatchEventState.GAMEMATCH_STATE eventparam) {
        if(eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER) {
            PlayerBaseManager.Instance.ClearTemp();
            DisplayGem();
        }
    }

    void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ClearWithReborn;
    }
    #endregion

    /// <summary>
    /// The order matters. A level object subscribes to destroy itself on GAMENEWLEVEL in its Awake,
    /// so spawning before raising the event would destroy the new level too.
    /// </summary>
    public void RestartMatch() {
        keyCollected = 0;
        StartCoroutine(ResetTempData());
        GameMatchStateControl.MakeNewLevel();

        GameLevelManager.Instance.OnCreateNewLevel();
        HudInGame.Instance.DisplayChapterLevel();
        HudInGame.Instance.CheckTutorialShow();

        // Interstitials are shown only from level index 6 onward.
        if(PlayerBaseManager.Instance.playerInfo.levelSelected > 5) {
            AdsManager.Instance.ShowInterstitial();
        }

        FBManager.Instance.RetryGame(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }
    public void RePlayMatch() {
        // Gems gathered in this run are added to the saved coins before the restart clears them.
        PlayerBaseManager.Instance.MergeCoin();
        RestartMatch();
        FBManager.Instance.RePlayGame(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }

    #region Collected Function
    public void BonusKey(int numberParam) {
        keyCollected += numberParam;
        DisplayKey();
    }

    void CallMethodDoneKeyCollectTutorial() {
        HudInGame.Instance.CollectedKeyDone();
    }

    public void DisplayKey() {
        // Example: 2 keys collected of 3 shows "2 / 3".
        txtKeyCollected.text = keyCollected + " / " + keyNumberNeed;
    }
    #endregion

    #region Gem hadling
    public void DisplayGem() {
        // Shows saved coins plus the run's not-yet-merged gems; for example, 120 + 15 shows 135.
        txtGemCollected.text = (PlayerBaseManager.Instance.playerInfo.coin + PlayerBaseManager.Instance.tempInfo.coinCollected).ToString();
    }

    public void RebornCharacter(float priceReborn) { //reborn with gem
        // Only saved coins count here, not the run's temporary gems. The deduction is written to
        // PlayerPrefs before the revival event fires.
        if (PlayerBaseManager.Instance.playerInfo.coin >= priceReborn) {  //reborn
            PlayerBaseManager.Instance.DecreaseCoin(priceReborn);
            PlayerBaseManager.Instance.SaveData();
            AchievementBaseManager.Instance.BonusArchievermentGenerousity(priceReborn);
            AchievementBaseManager.Instance.SaveData();

            DisplayGem();
            GameMatchStateControl.RebornMC();   
            if(txtRebornGemNotify != null) {
                txtRebornGemNotify.text = " ";
            }
            FBManager.Instance.RebornWithGem(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
        } else {
            if (txtRebornGemNotify != null) {
                txtRebornGemNotify.text = "So sorry! Gem is not enought";
            }
        }
    }
    public void RebornWithVideo() {
        GameMatchStateControl.RebornMC();
        FBManager.Instance.RebornWithVideos(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
    }
    #endregion

    public void GoToNextLevel() {
        // Levels 0 to 43 advance by one. From 44 on, the loading UI is shown instead.
        if (PlayerBaseManager.Instance.playerInfo.levelSelected < 44) {
            PlayerBaseManager.Instance.UpLevelSelected(1);
            PlayerBaseManager.Instance.MergeCoin();
            RestartMatch();

            FBManager.Instance.FbLogLevelSelected(PlayerBaseManager.Instance.playerInfo.levelSelected.ToString());
        } else {
            LoadingScene.Instance.ActiveLoadingUI();
        }
    }

    IEnumerator ResetTempData() {
        // The clear runs 0.2 s after RestartMatch returns, so within that window DisplayGem still
        // includes the old temporary gems.
        yield return new WaitForSeconds(0.2f);
        PlayerBaseManager.Instance.ClearTemp();
        DisplayGem();
    }
}
