/*
 * Base component that stores a bouncing, idle or air state for a moving part, set by its
 * constructor.
 */
using UnityEngine;

public abstract class ComponentBoucingEventState : MonoBehaviour
{
    public BOUCING_STATE currentState;
    public enum BOUCING_STATE
    {
        BOUNCING,
        IDLE,
        AIR,
    }
    public ComponentBoucingEventState(BOUCING_STATE eventState)
    {
        currentState = eventState;
    }
}
