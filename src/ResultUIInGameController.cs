/*
 * Shows end-of-match dialogs in response to GAMEMATCH_STATE events from GenericDelegate. All
 * dialogs are hidden on start. A game over shows the reborn dialog, the reborn tutorial or the
 * game over dialog, depending on the selected level. A win shows the rating or win dialog after a
 * delay, while reborn and new-level states hide dialogs. Along the way it requests reward videos,
 * logs results and updates achievements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultUIInGameController : MonoBehaviour
{
    public GameObject tutorialReborn;
    public GameObject gameRebornDialog;
    public GameObject gameOverDialog;
    public GameObject gameRattingDialog;
    public GameObject gameWinDialog;

    //game igm
    public GameObject gameIGM;

    private void Start()
    {
        // A reward video is requested here, and again when the reborn and win dialogs open.
        AdsManager.Instance.RequestVideoReward();

        // These null checks make each dialog optional here. The REBORNCHARACTER and GAMENEWLEVEL
        // cases below use theirs without checks, so those fields must be assigned.
        if (tutorialReborn!=null)
        {
            tutorialReborn.SetActive(false);
        }

        if (gameRebornDialog!=null)
        {
            gameRebornDialog.SetActive(false);
        }
        if (gameOverDialog!=null)
        {
            gameOverDialog.SetActive(false);
        }
        if (gameWinDialog!=null)
        {
            gameWinDialog.SetActive(false);
        }
        if (gameRattingDialog!=null)
        {
            gameRattingDialog.SetActive(false);
        }
        if (gameIGM!=null)
        {
            gameIGM.SetActive(false);
        }

        // This handler is on a static delegate, which OnDestroy detaches.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ShowEventDialog;
    }

    public void ShowEventDialog(GameMatchEventState.GAMEMATCH_STATE eventState)
    {
        switch (eventState)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:

                // levelSelected is zero-based. Index 5 or higher offers reborn, index 4 shows the
                // reborn tutorial, and lower indices go straight to game over. All three paths
                // wait 2 seconds.
                if (PlayerBaseManager.Instance.playerInfo.levelSelected > 4)
                {
                    StartCoroutine(ActiveRebornDialog());
                }
                else if (PlayerBaseManager.Instance.playerInfo.levelSelected == 4)
                {
                    Invoke("ActiveRebornTutorial", 2f);

                }
                else
                {
                    Invoke("ActiveOverDialog", 2f);
                }
                // Each game over adds 1 to the Perfection achievement and saves it.
                AchievementBaseManager.Instance.BonusArchievermentPerfection(1);
                AchievementBaseManager.Instance.SaveData();
                break;

            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                // Index 14 (shown as level 15) opens the rating dialog instead of the win dialog,
                // also after 4 seconds.
                if (PlayerBaseManager.Instance.playerInfo.levelSelected == 14)
                {
                    StartCoroutine(ActiveRattingDialog());
                }
                else
                {
                    StartCoroutine(ActiveWinDialog());
                }
                break;

            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                gameRebornDialog.SetActive(false);
                gameOverDialog.SetActive(false);
                break;

            // A new level hides every dialog, including the in-game menu.
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                gameIGM.SetActive(false);
                gameOverDialog.SetActive(false);
                gameWinDialog.SetActive(false);
                gameRebornDialog.SetActive(false);
                tutorialReborn.SetActive(false);
                break;

        }
    }


    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ShowEventDialog;
    }

    //Active Reborn Tutorial
    void ActiveRebornTutorial()
    {
        tutorialReborn.SetActive(true);
    }


    //Active Reborn Dialog
    IEnumerator ActiveRebornDialog()
    {
        yield return new WaitForSeconds(2f);
        AdsManager.Instance.RequestVideoReward();

        if (gameRebornDialog!=null)
        {
            gameRebornDialog.SetActive(true);
        }
    }

    //Active win dialogs
    IEnumerator ActiveWinDialog()
    {
        yield return new WaitForSeconds(4f);
        if (gameWinDialog!=null)
        {
            FBManager.Instance.LogWinLevel();
            gameWinDialog.SetActive(true);
            AdsManager.Instance.RequestVideoReward();

            // Both checks can apply. With levelUnlocked 2, the Newplayer and Effort achievements
            // each gain 1.
            if (PlayerBaseManager.Instance.playerInfo.levelUnlocked < 3)
            {
                AchievementBaseManager.Instance.BonusArchievermentNewplayer(1);
                AchievementBaseManager.Instance.SaveData();
            }

            if (PlayerBaseManager.Instance.playerInfo.levelUnlocked < 30)
            {
                AchievementBaseManager.Instance.BonusArchievermentEffort(1);
                AchievementBaseManager.Instance.SaveData();
            }



            // Sound index 1 is played for a win; ActiveOverDialog uses index 2 for a loss.
            SoundEffectManager.Instance.PlaySoundEffect(SingletonSoundEffect.ButtonEvent,1,0.5f);
        }
    }

    //Active ratting Dialog
    IEnumerator ActiveRattingDialog()
    {
        yield return new WaitForSeconds(4f);
        gameRattingDialog.SetActive(true);
    }

    /// <summary>
    /// Hides the reborn dialog and shows the game over dialog half a second later.
    /// </summary>
    public void ShowGameOverDialog()
    {
        gameRebornDialog.SetActive(false);
        Invoke("ActiveOverDialog", 0.5f);
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it breaks those string calls.
    /// </summary>
    void ActiveOverDialog()
    {
        FBManager.Instance.LogLoseLevel();

        SoundEffectManager.Instance.PlaySoundEffect(SingletonSoundEffect.ButtonEvent,2,0.5f);
        if (gameOverDialog!=null)
        {
            gameOverDialog.SetActive(true);
        }
    }
}
