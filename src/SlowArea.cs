/*
 * While a collider tagged mcFootTag stays inside, tells the character's MCCapacity to slow down on
 * every physics step. On exit it tells it to return to normal speed.
 */
using UnityEngine;

public class SlowArea : SpecialComponentBase
{
    #region VARIABLES
    public string mcFootTag;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        
    }
    protected override void OnPlaying()
    {
        
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.CompareTag(mcFootTag))
        {
            other.gameObject.GetComponentInParent<MCCapacity>().DecreaseSpeedMove();
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(mcFootTag))
        {
            other.gameObject.GetComponentInParent<MCCapacity>().AutoReturnSpeedMove();
        }
    }
    #endregion
}
