/*
 * Base component that records a select-up or select-down choice in CurrentContainer, set by its
 * constructor.
 */
using UnityEngine;

public abstract class SwitchStageEventState : MonoBehaviour
{
    public CONTAINER_STATE CurrentContainer;
    public enum CONTAINER_STATE
    {
        SELECT_UP,
        SELECT_DOWN,
    }
    public SwitchStageEventState(CONTAINER_STATE eventState)
    {
        CurrentContainer = eventState;
    }
}
