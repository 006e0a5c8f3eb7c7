/*
 * Base component that records whether a container is moving or staying, set by its constructor.
 */
using UnityEngine;

public abstract class ButtonContainerEventState : MonoBehaviour
{
    public CONTAINER_STATE CurrentContainer;
    public enum CONTAINER_STATE
    {
        MOVING,
        STAYING
    }
    public ButtonContainerEventState(CONTAINER_STATE eventState)
    {
        CurrentContainer = eventState;
    }
}
