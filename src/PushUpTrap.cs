/*
 * Raises theTrap by valueUp the first time anything enters this trigger, and re-arms it on a
 * REBORNCHARACTER event.
 */
using UnityEngine;

public class PushUpTrap : SpecialComponentBase
{
    #region VARIABLES
    private bool isPushUp;
    public GameObject theTrap;
    public float valueUp;
    #endregion
    #region CUSTOM_FUNCTION
    private void OnTriggerEnter2D(Collider2D other)
    {
        // isPushUp limits the raise to once per life, and any collider can set it, not only the
        // character.
        if(!isPushUp)
        {
            isPushUp = true;
            var localPos = theTrap.transform.position;
            localPos.y += valueUp;
            theTrap.transform.position = localPos;
        }
    }
    protected override void OnInit()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestorePushUpStatus;
    }
    private void RestorePushUpStatus(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                // Only the flag is reset and nothing here moves the trap back, so a later trigger
                // raises it another valueUp from wherever it is.
                isPushUp = false;
                break;
        }
    }
    protected override void OnPlaying()
    {

    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestorePushUpStatus;
    }
    #endregion
}
