/*
 * While any collider tagged MC_FOOT stays inside this trigger, a DISABLE_COLLIDER event is raised
 * on every physics step, and ENABLE_COLLIDER is raised once when it leaves.
 */
using UnityEngine;

public class AreaColliderControllLab : SpecialComponentBase
{
    protected override void OnInit()
    {
    }
    protected override void OnPlaying()
    {
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.DISABLE_COLLIDER);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.ENABLE_COLLIDER);
        }
    }
}
