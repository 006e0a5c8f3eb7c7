/*
 * Stores the character roster as XML in PlayerPrefs and exposes it through a singleton that is
 * looked up lazily. It also holds the skeleton and icon groups that are set in the scene. The enum
 * and the serializable classes describe each character's price kind, price, lock state and
 * visuals. CharacterDataBase is the root object that gets saved. On Awake, if the inspector data
 * has at least one group, the stored string is read back into characterPref. If the key does not
 * exist yet, the inspector defaults are written first.
 */
using System.Xml.Serialization;
using System.IO;

using UnityEngine;

public enum TypeOfPrice {
    Gold,
    IAP
}

[System.Serializable]
public class CharacterInFoBase {
    public string characterName;
    public TypeOfPrice moneyType;
    public float numberOfPrice;
    public bool isUnlocked;
}

[System.Serializable]
public class CharacterSkeletonGroup {
    public string groupName;
    public int idCharacterType;
    public CharacterSkeletonCore[] characters;
}

[System.Serializable]
public class CharacterSkeletonCore  {
    public string characterName;
    public Sprite iconPreview;
    public GameObject skeletonPlayer;
    public GameObject skeletonRagdoll;
}

public class CharacterBaseManager: MonoBehaviour {
    //singleton
    private static CharacterBaseManager mInstance = null;
    public static CharacterBaseManager Instance {
        get {
            // if instance is null try finding it
            if (mInstance == null) {
                // The scene is searched only while the cached field is null, so after the first
                // find each read is a plain field access. The search returns null when no such
                // component exists.
                mInstance = GameObject.FindObjectOfType<CharacterBaseManager>();
            }
            return mInstance;
        }
    }

    //prefs
    public string characterPrefKey;
    public CharacterDataBase characterPref;

    public CharacterSkeletonGroup[] characterCore;

    void Awake() {
        // With an empty group array, both load and save are skipped. The inspector value stays in
        // place and no key is written.
        if (characterPref.charactersGroup.Length > 0) {
            if (PlayerPrefs.HasKey(characterPrefKey)) {
                LoadData();
            } else {
                // On first run, the inspector defaults are serialized under the key and then read
                // back. This makes characterPref the deserialized copy, just as it is on later
                // runs.
                SaveData();
                LoadData();
            }
        }
    }

    public void SaveData() {
        var characterSerializer = new XmlSerializer(typeof(CharacterDataBase));

        System.IO.StringWriter characterWriter = new System.IO.StringWriter();

        characterSerializer.Serialize(characterWriter, characterPref);

        PlayerPrefs.SetString(characterPrefKey, characterWriter.ToString());
    }

    public void LoadData() {
        var characterSerializer = new XmlSerializer(typeof(CharacterDataBase));

        var characterText = PlayerPrefs.GetString(characterPrefKey);

        if (characterText != null) {
            StringReader characterReader = new StringReader(characterText);
            // 'as' yields null instead of throwing when the deserialized root is not a
            // CharacterDataBase.
            characterPref = characterSerializer.Deserialize(characterReader) as CharacterDataBase;
        } else {
            characterPref = new CharacterDataBase();
        }
    }
}
