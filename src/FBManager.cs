/*
 * Sends analytics events through the Facebook SDK. On start, and again whenever the app resumes,
 * it initializes the SDK if needed and then reports app activation. The remaining methods turn
 * game actions into named events, often by adding a level or item name to a fixed prefix.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public class FBManager : MonoBehaviour
{
    private static FBManager mInstance;
    /// <summary>
    /// Returns null when no FBManager exists in the scene.
    /// </summary>
    public static FBManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<FBManager>();
            }
            return mInstance;
        }
    }

    void Start()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(() =>
            {
                FB.ActivateApp();
            });
        }
    }

    /// <summary>
    /// pauseStatus false means the app is resuming, which is the only case that reports activation.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
        }
    }

    /// <summary>
    /// Logs a purchase of packPriceAmount in the currency named by packValueAmount, with the
    /// package name stored under a fixed key.
    /// </summary>
    public void FbPostIAPRecord(string packageName = "", float packPriceAmount = 0f, string packValueAmount = "")
    {
        Dictionary<string, object> eventData = new Dictionary<string, object> {
            {"robinhood.adventures.warriors",packageName}
        };

        FB.LogPurchase(packPriceAmount, packValueAmount, eventData);
    }
    public void FbLogLevelUnLocked(string levelUnLocked)
    {
        FB.LogAppEvent(
          "LevelUnlocked_" + levelUnLocked
      );
    }
    public void FbLogLevelSelected(string levelSelected)
    {
        FB.LogAppEvent(
          "LevelSelected_" + levelSelected
      );
    }

    /// <summary>
    /// Shares the LevelUnlocked_ prefix with FbLogLevelUnLocked, so for example "3" and "A" produce
    /// "LevelUnlocked_3_ItemPack_A".
    /// </summary>
    public void FbShoppingFollow(string currentLevel, string itemPack)
    {
        FB.LogAppEvent(
          "LevelUnlocked_"+currentLevel + "_ItemPack_" + itemPack
      );
    }

    public void FbWatchingVideoFollow(string TypeVideo)
    {
        FB.LogAppEvent(
          TypeVideo
      );
    }

    public void RebornWithVideos(string level)
    {
        FB.LogAppEvent(
          "Revive_video_level_" + level
      );
    }

    public void RebornWithGem(string level)
    {
        FB.LogAppEvent(
          "Revive_gem_level_" + level
      );
    }

    public void RetryGame(string level)
    {
        FB.LogAppEvent(
          "Retry_level_" + level
      );
    }

    public void RePlayGame(string level)
    {
        FB.LogAppEvent(
         "RePlay_again_level_" + level
     );
    }

    public void LogLoadScene(string scene)
    {
        FB.LogAppEvent(
            "Go_to_" + scene
        );
    }
    public void LogOpenPopup(string popupName)
    {
        FB.LogAppEvent(
            "Open_Popup_" + popupName
        );
    }
    public void LogBuyItemWithName(string namePack)
    {
        FB.LogAppEvent(
            "Buy_" + namePack
        );
    }

    /// <summary>
    /// The level number comes from PlayerBaseManager at call time, so it must already be set.
    /// </summary>
    public void LogWinLevel()
    {
        FB.LogAppEvent(
            "Level_Win_" + PlayerBaseManager.Instance.playerInfo.levelSelected
        );
    }
    public void LogLoseLevel()
    {
        FB.LogAppEvent(
            "Level_Lose_" + PlayerBaseManager.Instance.playerInfo.levelSelected
        );
    }

    public void LogPlayVideoX2()
    {
        FB.LogAppEvent(
            "Video_X2_Gem_Level_" + PlayerBaseManager.Instance.playerInfo.levelSelected
        );
    }
}
