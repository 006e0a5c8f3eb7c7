/*
 * Base component that stores one of three video states in currentState, set by its constructor.
 */
using UnityEngine;

public abstract class AdsVideoState : MonoBehaviour
{
    public VIDEO_STATE currentState;
    public enum VIDEO_STATE
    {
        WATCH_DONE,
        NOT_REQUESTED,
        REQUESTED
    }

    public AdsVideoState(VIDEO_STATE eventstate)
    {
        currentState = eventstate;
    }
}
