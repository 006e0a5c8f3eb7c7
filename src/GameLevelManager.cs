/*
 * Spawns the selected level prefab under this object, taken from the first stage. This happens on
 * Start and again whenever a match restarts.
 */
using UnityEngine;

[System.Serializable]
public class GameStage {
    public GameObject[] levelStage;
}

[System.Serializable]
public class GameLevelManager : MonoBehaviour
{
    public GameStage[] stages;

    //singleton
    private static GameLevelManager mInstance = null;
    public static GameLevelManager Instance {
        get {
            // if instance is null try finding it
            if (mInstance == null) {
                mInstance = GameObject.FindObjectOfType<GameLevelManager>();
            }
            return mInstance;
        }
    }

    private void Start() {
        OnCreateNewLevel();
    }

    public void OnCreateNewLevel() {
        // Only stages[0] is used, and levelSelected indexes its prefabs directly, so levelSelected
        // must be below the length of that array.
        if (stages.Length > 0 && this.stages[0].levelStage.Length > 0 && stages[0].levelStage[PlayerBaseManager.Instance.playerInfo.levelSelected] != null) {
            Instantiate(stages[0].levelStage[PlayerBaseManager.Instance.playerInfo.levelSelected], this.transform);
        }
    }
}
