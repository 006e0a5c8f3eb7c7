/*
 * Base component that stores one of five MC states (tiny, invisible, collider off, collider on,
 * end of push tutorial), set by its constructor.
 */
using UnityEngine;

public abstract class MCEventState : MonoBehaviour
{
    public MC_STATE currentState;
    public enum MC_STATE
    {
        TINY_SIZE,
        INVISIBLE,
        DISABLE_COLLIDER,
        ENABLE_COLLIDER,
        ENDPUSH_TUTORIAL,

    }
    public MCEventState(MC_STATE eventState)
    {
        currentState = eventState;
    }
}
