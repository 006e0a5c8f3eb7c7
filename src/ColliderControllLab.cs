/*
 * Turns this object's Collider2D on and off from two broadcast event streams. MC state events
 * toggle it unless isMCUse is set. Game match events disable it on game over or win and enable it
 * again on reborn. Both handlers are subscribed in OnInit and removed in OnDestroy.
 */
using UnityEngine;

public class ColliderControllLab : SpecialComponentBase
{
    private Collider2D thisCollider;
    /// <summary>
    /// When true, this collider ignores MC_STATE events and follows only game match events.
    /// </summary>
    public bool isMCUse;
    
    protected override void OnInit()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += ControlWithMCState;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ControlWithGameLevelState;
        thisCollider = gameObject.GetComponent<Collider2D>();
    }
    

    protected override void OnPlaying()
    {
        // Fetches the collider again each time OnPlaying runs, so the handlers act on the current
        // Collider2D component.
        thisCollider = gameObject.GetComponent<Collider2D>();
    }

    private void ControlWithMCState(MCEventState.MC_STATE eventParam)
    {
        if (!isMCUse)
        {
            switch (eventParam)
            {
                case MCEventState.MC_STATE.DISABLE_COLLIDER:
                    thisCollider.enabled = false;
                    break;
                case MCEventState.MC_STATE.ENABLE_COLLIDER:
                    thisCollider.enabled = true;
                    break;
            }
        }
    }

    private void ControlWithGameLevelState(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                thisCollider.enabled = false;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                thisCollider.enabled = false;
                break;
            // Reborn enables the collider even if an earlier DISABLE_COLLIDER event had turned it
            // off.
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                thisCollider.enabled = true;
                break;
        }
    } 
    
    private void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= ControlWithMCState;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ControlWithGameLevelState;
    }
    
}
