using UnityEngine;

/// <summary>
/// Spins the object about z by speedRotate degrees every frame. The step is not scaled by time, so
/// the spin speed follows the frame rate. LEFT turns toward Vector3.forward and RIGHT toward
/// Vector3.back. With isSwapRotate on, timeSideSwap counts down, the direction flips each time it
/// runs out, and the countdown is reloaded from the value saved in OnInit.
/// </summary>
public class Rotater : SpecialComponentBase
{
    #region VARIABLES
    public enum ROTATESTATE
    {
        RIGHT,LEFT
    }
    /// <summary>
    /// Copy of the starting timeSideSwap, used to restart the countdown after each swap.
    /// </summary>
    float timeRotateAgain;
    public ROTATESTATE firstSideRotate;
    public bool isSwapRotate;
    public float speedRotate;
    public float timeSideSwap;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        timeRotateAgain = timeSideSwap;
    }
    protected override void OnPlaying()
    {
        if(isSwapRotate)
        {
            if(timeSideSwap > 0.0f)
            {
                timeSideSwap -= Time.deltaTime;
            }
            else
            {
                if(firstSideRotate == ROTATESTATE.LEFT)
                {
                    firstSideRotate = ROTATESTATE.RIGHT;
                }    
                else
                {
                    firstSideRotate = ROTATESTATE.LEFT;
                }
                timeSideSwap = timeRotateAgain;
            }
        }
        if(firstSideRotate == ROTATESTATE.LEFT)
        {
            transform.Rotate(Vector3.forward * speedRotate);
        }
        else
        {
            transform.Rotate(Vector3.back * speedRotate);
        }
    }
    #endregion
}
