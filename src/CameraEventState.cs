/*
 * Base component that holds a one-value camera state, set by its constructor.
 */
using UnityEngine;

public abstract class CameraEventState : MonoBehaviour
{
    public CAMERA_STATE currentState;
    public enum CAMERA_STATE
    {
        VARIABLE,
    }
    public CameraEventState(CAMERA_STATE eventState)
    {
        currentState = eventState;
    }
}
