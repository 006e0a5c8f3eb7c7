/*
 * PrefCustomer provides PlayerPrefs tools driven from the inspector. In OnPlaying, a ticked
 * isClearAllPref wipes every key, and a ticked isSaveAllPref saves the player, achievement and
 * character managers. Each flag unticks itself, so its action runs only once per tick. The other
 * methods delete single keys or reset level and stage progress.
 */
using UnityEngine;

public class PrefCustomer : SpecialComponentBase {
    public bool isClearAllPref;
    public bool isSaveAllPref;

    //manager
    public string playerPrefKey;
    public string archievermentPrefKey;
    public string characterPrefKey;

    protected override void OnInit() {
    }
    protected override void OnPlaying() {
        if (isClearAllPref) {
            CleanAll();
        }
        if (isSaveAllPref) {
            SavePref();
        }
    }

    #region General Method

    public void CleanAchievement() {
        PlayerPrefs.DeleteKey(archievermentPrefKey);
    }

    public void CleanCharacter() {
        PlayerPrefs.DeleteKey(characterPrefKey);
    }

    public void CleanAll() {
        PlayerPrefs.DeleteAll();
        // The flag is reset after the wipe so that later OnPlaying calls do not delete the keys
        // again.
        isClearAllPref = false;
    }

    void SavePref() {
        isSaveAllPref = false;
        PlayerBaseManager.Instance.SaveData();
        AchievementBaseManager.Instance.SaveData();
        CharacterBaseManager.Instance.SaveData();
    }
    #endregion

    #region Get Tiny Colloect Testing
    void ResetLevelUnlocked() {
        PlayerBaseManager.Instance.playerInfo.levelUnlocked = 0;
        PlayerBaseManager.Instance.playerInfo.stageUnlocked = 0;
        PlayerBaseManager.Instance.playerInfo.levelSelected = 0;
        PlayerBaseManager.Instance.playerInfo.stageSelected = 0;
        PlayerBaseManager.Instance.SaveData();
    }

    public void ClearDataButtonFunction() {
        ResetLevelUnlocked();
        CleanAchievement();
    }
    #endregion
}
