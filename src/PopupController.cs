/*
 * Destroys its popup object as soon as a new level starts or the character is reborn; it listens
 * on the shared match-state delegate from Start until OnDestroy.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
    void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ControlWithMatch;
    }

    private void ControlWithMatch(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL||
            eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnDestroy()
    {
        // Unsubscribes so the static delegate no longer calls into the destroyed popup.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ControlWithMatch;
    }
}
