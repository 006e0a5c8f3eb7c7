/*
 * Holds the achievement list, stores it as XML in PlayerPrefs and turns counters into completion
 * flags. Awake fills each entry's target, reward and description from its current level, then
 * loads the saved copy, writing the inspector defaults first when no save exists; Start then
 * recomputes isComplete. Gameplay adds progress through the Bonus methods, each tied to a fixed
 * slot. A claim calls BonusArchievermentGuiness, SaveData,
 * FillInFoArchievermentWithLevelArchieverment and LoadArchiverment in that order. The icons in
 * archieverments stay outside the saved data and are matched to entries by index.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class AchievementBaseManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key under which the whole achievement list is stored as one XML string.
    /// </summary>
    public string archievermentPrefKey;
    public ArchievermentDataBase archievermentPref;
    /// <summary>
    /// Kept in parallel with InFoCollected: the list screen reads archieverments[i] for entry i, so
    /// this array needs at least as many elements.
    /// </summary>
    public ArchievermentIcon[] archieverments;

    private static AchievementBaseManager mInstance;
    /// <summary>
    /// Found in the scene on first access and cached; it stays null while no instance exists.
    /// </summary>
    public static AchievementBaseManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<AchievementBaseManager>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        FillInFoArchievermentWithLevelArchieverment();
        // With no entries, no save is read or written.
        if (archievermentPref.InFoCollected.Length > 0)
        {
            if (PlayerPrefs.HasKey(archievermentPrefKey))
            {
                LoadData();
            }
            else
            {
                // First run: the inspector defaults are written under the key and read back, so in
                // both branches archievermentPref ends up as a deserialized copy.
                SaveData();
                LoadData();
            }
        }
    }
    private void Start()
    {
        LoadArchiverment();
    }
    /// <summary>
    /// XmlSerializer writes public fields only, and ArchievermentDataBase holds no Sprite, so icons
    /// never reach the save.
    /// </summary>
    public void SaveData()
    {
        XmlSerializer xml = new XmlSerializer(typeof(ArchievermentDataBase));
        StringWriter writer = new StringWriter();
        xml.Serialize(writer, archievermentPref);
        PlayerPrefs.SetString(archievermentPrefKey, writer.ToString());
    }
    public void LoadData()
    {
        XmlSerializer xml = new XmlSerializer(typeof(ArchievermentDataBase));
        string data = PlayerPrefs.GetString(archievermentPrefKey);
        if (data != null)
        {
            StringReader reader = new StringReader(data);
            // Prohibit makes the reader throw on any DTD, and a null resolver fetches no external
            // resources.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            // Replaces the inspector object, so derived fields such as numberOfGuiness now come
            // from the save, not from the fill that ran earlier in Awake.
            archievermentPref = xml.Deserialize(XmlReader.Create(reader, settings)) as ArchievermentDataBase;
        }
        else
        {
            archievermentPref = new ArchievermentDataBase();
        }
    }


    public void LoadArchiverment()
    {

        if (archievermentPref.InFoCollected.Length > 0)
        {
            for (int n = 0; n < archievermentPref.InFoCollected.Length; n++)
            {
                // Example: 12 collected against a target of 10 is complete, and 9 is not. The flag
                // is also cleared, so after this loop it matches the current target.
                if (archievermentPref.InFoCollected[n].numberOfCollected >= archievermentPref.InFoCollected[n].numberOfGuiness)
                {
                    archievermentPref.InFoCollected[n].isComplete = true;
                }
                else
                {
                    archievermentPref.InFoCollected[n].isComplete = false;
                }
            }
        }
    }
    public void FillInFoArchievermentWithLevelArchieverment()
    {
        if (archievermentPref.InFoCollected.Length > 0)
        {
            for (int n = 0; n < archievermentPref.InFoCollected.Length; n++)
            {
                // Entries whose level is past the last defined level keep the values they already
                // have. Example: level 1 copies levelInfo[1].
                if (archievermentPref.InFoCollected[n].archievermentLevel < archievermentPref.InFoCollected[n].archievermentLevelInfo.Length)
                {
                    archievermentPref.InFoCollected[n].numberOfGuiness = archievermentPref.InFoCollected[n].archievermentLevelInfo[archievermentPref.InFoCollected[n].archievermentLevel].numberGuinessOfLevelArchieverment;
                    archievermentPref.InFoCollected[n].numberOfRequest = archievermentPref.InFoCollected[n].archievermentLevelInfo[archievermentPref.InFoCollected[n].archievermentLevel].numberRequestOfLevelArchieverment;
                    archievermentPref.InFoCollected[n].descriptionArchieverment = archievermentPref.InFoCollected[n].archievermentLevelInfo[archievermentPref.InFoCollected[n].archievermentLevel].descriptionOfLevelArchieverment;

                }

            }
        }
    }
    public void BonusArchievermentGuiness(int idArchieverment)
    {
        // The level rises before the bounds check. With 3 levels, 2 becomes 3, one past the array,
        // and the target, reward and description keep the final level's values.
        archievermentPref.InFoCollected[idArchieverment].archievermentLevel += 1;
        if (archievermentPref.InFoCollected[idArchieverment].archievermentLevelInfo.Length > 0
        && archievermentPref.InFoCollected[idArchieverment].archievermentLevel < archievermentPref.InFoCollected[idArchieverment].archievermentLevelInfo.Length)
        {
            archievermentPref.InFoCollected[idArchieverment].numberOfGuiness =
                        archievermentPref.InFoCollected[idArchieverment].archievermentLevelInfo[archievermentPref.InFoCollected[idArchieverment].archievermentLevel].numberGuinessOfLevelArchieverment;
            archievermentPref.InFoCollected[idArchieverment].numberOfRequest =
                archievermentPref.InFoCollected[idArchieverment].archievermentLevelInfo[archievermentPref.InFoCollected[idArchieverment].archievermentLevel].numberRequestOfLevelArchieverment;
            archievermentPref.InFoCollected[idArchieverment].descriptionArchieverment =
                archievermentPref.InFoCollected[idArchieverment].archievermentLevelInfo[archievermentPref.InFoCollected[idArchieverment].archievermentLevel].descriptionOfLevelArchieverment;
            // Only sets the flag. Clearing it is left to LoadArchiverment, which the claim path
            // runs right after.
            if (archievermentPref.InFoCollected[idArchieverment].numberOfCollected >= archievermentPref.InFoCollected[idArchieverment].numberOfGuiness)
            {
                archievermentPref.InFoCollected[idArchieverment].isComplete = true;
            }

        }

    }

    /// <summary>
    /// Slots are fixed: 0 here, 1 goodness, 2 collection, 3 effort, 4 new player and 5 perfection,
    /// so the list needs six entries. None of these saves; callers call SaveData.
    /// </summary>
    public void BonusArchievermentGenerousity(float numberParam)
    {
        archievermentPref.InFoCollected[0].numberOfCollected += numberParam;
    }
    public void BonusArchievermentGoodness(int numberParam)
    {
        archievermentPref.InFoCollected[1].numberOfCollected += numberParam;
    }
    public void BonusArchievermentPerfection(int numberParam)
    {
        archievermentPref.InFoCollected[5].numberOfCollected += numberParam;
    }
    public void BonusArchievermentCollection(int numberParam)
    {
        archievermentPref.InFoCollected[2].numberOfCollected += numberParam;
    }
    public void BonusArchievermentEffort(int numberParam)
    {
        archievermentPref.InFoCollected[3].numberOfCollected += numberParam;
    }
    public void BonusArchievermentNewplayer(int numberParam)
    {
        archievermentPref.InFoCollected[4].numberOfCollected += numberParam;

    }
}
