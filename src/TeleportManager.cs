/*
 * Counts a teleport cooldown down each frame while it is positive. OnResetDelayTimeToUse reloads
 * it from timeReadyToUse, and gates allow use once it reaches zero or below.
 */
using UnityEngine;

public class TeleportManager : SpecialComponentBase
{
    #region VARIABLES
    public float timeTeleportCoolDown;
    public float timeReadyToUse;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        
    }
    protected override void OnPlaying()
    {
        if(timeTeleportCoolDown > 0.0f)
        {
            timeTeleportCoolDown -= Time.deltaTime;
        }
    }
    public void OnResetDelayTimeToUse()
    {
        timeTeleportCoolDown = timeReadyToUse;
    }
    #endregion
}
