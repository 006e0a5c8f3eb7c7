/*
 * Serializable achievement data: a list of entries, each with a name, current level, live target,
 * counter, reward, flags and per-level settings. The manager copies the live target, reward and
 * description from archievermentLevelInfo at the current level. Icons live in a separate type.
 */
using UnityEngine;
[System.Serializable]
public class ArchievermentDataBase
{
    public ArchievermentInFoBase[] InFoCollected;
}

[System.Serializable]
public class ArchievermentInFoBase
{
    public string archievermentName;
    public int archievermentLevel;
    public int archievermentMaxLevel;
    public string descriptionArchieverment;
    public float numberOfGuiness;
    public float numberOfCollected;
    public bool isComplete;
    public bool isDone;
    public AchievementController.TypeOfRequest itemType;
    public float numberOfRequest;
    public GuinessInfo[] archievermentLevelInfo;
}

[System.Serializable]
public class GuinessInfo
{
    public string archievermentLevel;
    public float numberGuinessOfLevelArchieverment;
    public float numberRequestOfLevelArchieverment;
    public string descriptionOfLevelArchieverment;
}
[System.Serializable]
public class ArchievermentIcon
    {
    public string archievermentName;
    public Sprite iconAvatar;
    
    }
