/*
 * Works as a pressure switch. A collider tagged GROUND entering this trigger broadcasts TURN_ON to
 * the blade swingers, and one leaving it broadcasts TURN_OFF.
 */
using UnityEngine;

public class BladeSwingerSwitch : SpecialComponentBase
{
    protected override void OnInit()
    {
        
    }

    protected override void OnPlaying()
    {
    
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("GROUND"))
        {
            GenericDelegate<BladeSwingState.SWINGER_STATE>.TriggerEvent(BladeSwingState.SWINGER_STATE.TURN_ON);
        }
    }

    /// <summary>
    /// No overlap count is kept, so with two GROUND colliders inside, the first one to leave
    /// already turns the blades off.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("GROUND"))
        {
            GenericDelegate<BladeSwingState.SWINGER_STATE>.TriggerEvent(BladeSwingState.SWINGER_STATE.TURN_OFF);
        }
    }
}
