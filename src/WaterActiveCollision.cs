using UnityEngine;

/// <summary>
/// Water body that rises or sinks as heavy enough bodies enter or leave, between minPosition and
/// maxPosition.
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
                // Rises one unit per entry, only while below the cap, and stops at the cap.
                if (transform.position.y < maxPosition)
                    transform.position = new Vector3(transform.position.x, Mathf.Min(transform.position.y + 1, maxPosition), transform.position.z);
            }
                
            else
            {
                // Sinks half a unit, down to minPosition.
                transform.position = new Vector3(transform.position.x, Mathf.Max(transform.position.y - 0.5f, minPosition), transform.position.z);
            }
        }
           

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        // Only bodies of at least massActive lower the water as they leave, down to minPosition.
        if (other.GetComponent<Rigidbody2D>() != null && other.GetComponent<Rigidbody2D>().mass >= massActive && isWaterExitDecrease)
        {
            transform.position = new Vector3(transform.position.x, Mathf.Max(transform.position.y - 0.5f, minPosition), transform.position.z);
        }
    }

}
