/*
 * Switches a blade hazard in response to SWINGER_STATE events broadcast through GenericDelegate,
 * such as those BladeSwingerSwitch raises. TURN_OFF sets the animator's POWEROFF flag and disables
 * bladeTrigger, and TURN_ON clears the flag and enables it again.
 */
using UnityEngine;

public class BladeSwinger : SpecialComponentBase
{
    private Animator animationController;
    public Collider2D bladeTrigger;

    protected override void OnInit()
    {
        animationController = GetComponent<Animator>();
        // This subscription to the static delegate is removed in OnDestroy, so a destroyed swinger
        // is no longer called.
        GenericDelegate<BladeSwingState.SWINGER_STATE>.EventDelegate += SwingInteracable;
    }

    private void SwingInteracable(BladeSwingState.SWINGER_STATE eventparam)
    {
        switch (eventparam)
        {
            case BladeSwingState.SWINGER_STATE.TURN_OFF:
                animationController.SetBool("POWEROFF",true);
                bladeTrigger.enabled = false;
                break;
            case BladeSwingState.SWINGER_STATE.TURN_ON:
                animationController.SetBool("POWEROFF",false);
                bladeTrigger.enabled = true;
                break;
        }
        
    }

    private void OnDestroy()
    {
        GenericDelegate<BladeSwingState.SWINGER_STATE>.EventDelegate -= SwingInteracable;
    }
    protected override void OnPlaying()
    {
        
    }
}
