using UnityEngine;

/// <summary>
/// Rocks the object about z between -shakingRadiant and +shakingRadiant degrees, changing the angle
/// by speedShaking every frame. In OnInit, sideSelectFirst chooses the starting edge. After that it
/// holds the current sweep direction: LEFT_FIRST increases the angle and RIGHT_FIRST decreases it.
/// </summary>
public class ShakingLoop : SpecialComponentBase
{
    #region VARIABLES
    public enum FIRST_SIDE
    {
        LEFT_FIRST,RIGHT_FIRST
    }
    public FIRST_SIDE sideSelectFirst;
    private float rotateRadiant;
    public float shakingRadiant;
    public float speedShaking;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        if(sideSelectFirst == FIRST_SIDE.LEFT_FIRST)
        {
            rotateRadiant = -shakingRadiant;
        }
        if(sideSelectFirst == FIRST_SIDE.RIGHT_FIRST)
        {
            rotateRadiant = shakingRadiant;
        }
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateRadiant);
    }
    protected override void OnPlaying()
    {
        if(sideSelectFirst == FIRST_SIDE.LEFT_FIRST)
        {
            if (rotateRadiant < shakingRadiant)
            {
                rotateRadiant += speedShaking;
            }
            else
            {
                sideSelectFirst = FIRST_SIDE.RIGHT_FIRST;
            }
        }
        // This check is not an else, so on the frame the direction flips the downward step runs at
        // once. Example with shakingRadiant 10 and speed 3: 9 rises to 12; the next frame flips
        // the direction and drops the angle back to 9. The angle can therefore overshoot the limit
        // by up to one step.
        if (sideSelectFirst == FIRST_SIDE.RIGHT_FIRST)
        {
            if (rotateRadiant > -shakingRadiant)
            {
                rotateRadiant -= speedShaking;
            }
            else
            {
                sideSelectFirst = FIRST_SIDE.LEFT_FIRST;
            }
        }
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, rotateRadiant);
    }
    #endregion
}
