/*
 * Keeps the player's saved profile and the run's gem counts behind a lazily found singleton.
 * PlayerDB is stored as XML under playerPrefKey; Awake loads it, first writing the inspector
 * defaults if the key is missing. PlayerDBTemp holds what the current run has collected. MergeCoin
 * moves those coins into the profile and saves, and ClearTemp zeroes them. Tutorial flags are
 * reset on each GAMENEWLEVEL.
 */
using System.IO;
using System.Xml.Serialization;

using UnityEngine;

[System.Serializable]
public class PlayerDB {
    public bool isADSOff;
    public float coin;
    public float iap;
    public int stageUnlocked;
    public int stageSelected;
    public int levelUnlocked;
    public int levelSelected;
    public bool isOnBackgroundSound;
    public bool isOnEffectSound;
}

[System.Serializable]
public class PlayerDBTemp {
    public float coinCollected;
    public float iapCollected;
}

public class PlayerBaseManager : MonoBehaviour {
    //singleton
    private static PlayerBaseManager mInstance = null;
    public static PlayerBaseManager Instance {
        get {
            // if instance is null try finding it
            if (mInstance == null) {
                mInstance = GameObject.FindObjectOfType<PlayerBaseManager>();
            }
            return mInstance;
        }
    }

    //prefs
    public PlayerDB playerInfo;

    /// <summary>
    /// Per-level tutorial step flags; the joystick reads index 0. All flags are cleared on
    /// GAMENEWLEVEL.
    /// </summary>
    public bool[] tutorials;

    public string playerPrefKey;

    //tempory data
    public PlayerDBTemp tempInfo;

    void Awake() {
        if (PlayerPrefs.HasKey(playerPrefKey)) {
            LoadData();
        } else {
            // On first launch, the inspector defaults are written and then read back, so
            // playerInfo comes from the stored string on every launch.
            SaveData();
            LoadData();
        }
    }

    void Start() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ResetTutorial;
    }
    
    void ResetTutorial(GameMatchEventState.GAMEMATCH_STATE eventparam) {
        if(eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL) {
            for(int i = 0; i < tutorials.Length; i++) {
                tutorials[i] = false;
            }
        }
    }

    void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ResetTutorial;
    }

    public void SaveData() {
        var playerSerializer = new XmlSerializer(typeof(PlayerDB));

        StringWriter playerStringWriter = new StringWriter();

        playerSerializer.Serialize(playerStringWriter, playerInfo);
        PlayerPrefs.SetString(playerPrefKey, playerStringWriter.ToString());
    }

    public void LoadData() {
        var playerSerializer = new XmlSerializer(typeof(PlayerDB));

        var playerText = PlayerPrefs.GetString(playerPrefKey);

        StringReader playerStringReader = new StringReader(playerText);

        if (playerText != null) {
            // 'as' yields null if the XML root is not a PlayerDB.
            playerInfo = playerSerializer.Deserialize(playerStringReader) as PlayerDB;
        }
    }

    public void CollectCoin(float numberCollected) {
        playerInfo.coin += numberCollected;
    }

    /// <summary>
    /// No lower bound is enforced here; RebornCharacter checks the balance before calling this.
    /// </summary>
    public void DecreaseCoin(float numberDecrease) {
        playerInfo.coin -= numberDecrease;
    }

    public void CollectIAP(float numberCollected) {
        playerInfo.iap += numberCollected;
    }

    public void DecreaseIAP(float numberDecrease) {
        playerInfo.iap -= numberDecrease;
    }

    public void MergeCoin() {
        // Temporary coins are added and saved, but they stay in tempInfo until ClearTemp runs.
        CollectCoin( tempInfo.coinCollected);
        SaveData();
    }

    public void ClearTemp() {
        tempInfo.coinCollected = 0f;
        tempInfo.iapCollected = 0f;
    }

    public void UpLevelSelected(int number) {
        // No upper bound is enforced here; GoToNextLevel stops calling this at 44.
        playerInfo.levelSelected += number;
    }
}
