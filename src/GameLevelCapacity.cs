/*
 * Per-level settings component. On Awake it gives the first character type and the required key
 * count to GameMatchManager and refreshes the key label. On Start it sets the camera bounds and
 * hides the gem package on levels already passed. It destroys its own object on GAMENEWLEVEL.
 */
using UnityEngine;

public class GameLevelCapacity : MonoBehaviour
{
    public int idMCFirst;
    public int keyNumberNeed;

    public Vector2 minPosition;
    public Vector2 maxPosition;

    public GameObject gemPackage;

    private void Awake() {
        //initial
        GameMatchManager.Instance.idCharacterTypeActive = idMCFirst;
        GameMatchManager.Instance.keyNumberNeed = keyNumberNeed;
        GameMatchManager.Instance.DisplayKey();
        //event Life Cycle
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += OnLevelDestroy;
    }
    private void Start() {
        CameraFollow.Instance.minPosition = minPosition;
        CameraFollow.Instance.maxPosition = maxPosition;

        if (gemPackage != null) {
            // Example: levelSelected 3 with levelUnlocked 5 hides the package; selecting level 5
            // keeps it visible.
            if (PlayerBaseManager.Instance.playerInfo.levelSelected < PlayerBaseManager.Instance.playerInfo.levelUnlocked) {
                gemPackage.SetActive(false);
            }
        }

    }
    void OnLevelDestroy(GameMatchEventState.GAMEMATCH_STATE eventState) {
        if (eventState == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL) {
            Destroy(this.gameObject);
        }
    }
    void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= OnLevelDestroy;
    }
}
