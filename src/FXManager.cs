/*
 * Holds effect prefabs grouped in the inspector and gives access to the scene's FXManager through
 * a static Instance that is found on first use. EnemyUseHP spawns effects by indexing fxGroup and
 * fxFile.
 */
using UnityEngine;

[System.Serializable]
public class FXGroup
{
    public string fxGroupName;
    public FXInfo[] fxFile;
}
[System.Serializable]
public class FXInfo
{
    public string fxName;
    public Sprite fxPreview;
    public GameObject fxCore;
}

public class FXManager : MonoBehaviour
{
    public FXGroup[] fxGroup;

    private static FXManager mInstance;
    public static FXManager Instance
    {
        get
        {
            // The scene is searched only while nothing is cached, so later calls return the stored
            // reference.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<FXManager>();
            }
            return mInstance;
        }
    }
}
