using UnityEngine;

/// <summary>
/// Water body that rises or sinks as heavy enough bodies enter or leave, capped at maxPosition.
/// </summary>
public class WaterActiveCollision : SpecialComponentBase
{
    public float maxPosition;
    public float minPosition;
    public float massActive;
    public bool isWaterEnterDecrease;
    public bool isWaterExitDecrease;
    protected override void OnInit()
    {
        // Clamps the starting height to the cap.
        if(transform.position.y > maxPosition)
        {
            transform.position = new Vector3(transform.position.x, maxPosition, transform.position.z);
        }
    }
    protected override void OnPlaying()
    {

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only bodies with a Rigidbody2D of at least massActive move the water.
        if(other.GetComponent<Rigidbody2D>() != null && other.GetComponent<Rigidbody2D>().mass >= massActive)
        {
            if (!isWaterEnterDecrease)
            {
                // Rises one unit per entry, only while below the cap; it can end up to one unit
                // above the cap.
                if (transform.position.y < maxPosition)
                    transform.position += new Vector3(0, 1);
            }
                
            else
            {
                // Sinking has no lower limit here; minPosition is not read.
                transform.position -= new Vector3(0, 0.5f);
            }
        }
           

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        // Exit lowers the water regardless of mass.
        if (other.GetComponent<Rigidbody2D>() != null && isWaterExitDecrease)
        {
            transform.position -= new Vector3(0, 0.5f);
        }
    }

}
