/*
 * Hides the button blocker when a match ends in a win or a game over, and shows it again whenever
 * OnBlocker is called, for example from a UI button event.
 */
using UnityEngine;

public class ButtonBlocker : MonoBehaviour
{
    public GameObject btnBlocker;
    void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += OffBlocker;
    }
    private void OffBlocker(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEWIN || 
            eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER)
        {
            btnBlocker.SetActive(false);
        }
    }

    public void OnBlocker()
    {
        btnBlocker.SetActive(true);
    }

    private void OnDestroy()
    {
        // Removes the handler from the static delegate so that later match events no longer reach
        // this destroyed object.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= OffBlocker;
    }
}
