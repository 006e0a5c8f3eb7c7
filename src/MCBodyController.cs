/*
 * Switches this object's tag on match events: game over makes it Untagged, so any CompareTag
 * against MC_FOOT stops matching, and reborn restores MC_FOOT.
 */
using UnityEngine;

public class MCBodyController : MonoBehaviour
{
    void Start()
    {    
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DisableCollider;
    }

    void DisableCollider(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        switch(eventparam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
            this.gameObject.tag = "Untagged";
            break;

            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
            this.gameObject.tag = "MC_FOOT";
            break;
        }
    }

    /// <summary>
    /// Unsubscribing keeps the static event from calling into a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DisableCollider;
    }
}
