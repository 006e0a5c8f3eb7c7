/*
 * Base component that records an on or off swing state, set by its constructor.
 */
using UnityEngine;

public abstract class BladeSwingState : MonoBehaviour
{
    public SWINGER_STATE currentState;
    public enum SWINGER_STATE
    {
        TURN_OFF,
        TURN_ON
    }
    public BladeSwingState(SWINGER_STATE eventState)
    {
        currentState = eventState;
    }
}
