using UnityEngine;

public class Conveyor : SpecialComponentBase
{
    public float sideAndSpeed;
    protected override void OnInit()
    {
    }
    protected override void OnPlaying()
    {
    }
    private void OnCollisionStay2D(Collision2D other)
    {
        // The sign of sideAndSpeed sets the direction; zero means nothing moves.
        if(sideAndSpeed > 0f)
        {
            // The move is along the world's x axis, whatever the other object's rotation.
            other.transform.Translate(Vector3.right * sideAndSpeed * Time.deltaTime, Space.World);
        }
        else if(sideAndSpeed != 0f)
        {
            other.transform.Translate(Vector3.left * Mathf.Abs(sideAndSpeed) * Time.deltaTime, Space.World);
        }
    }
}
