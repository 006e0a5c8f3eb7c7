/*
 * On each contact with a GROUND-tagged object, sets the upward speed to bouncingPower while
 * keeping the horizontal speed, if this object has a Rigidbody2D.
 */
using UnityEngine;
//Bouncing the bodies of traps when collision
public class BouncingCollision : MonoBehaviour
{
    public float bouncingPower;
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("GROUND"))
        {
            Rigidbody2D thisBody = gameObject.GetComponent<Rigidbody2D>();
            if(thisBody != null)
            {
                thisBody.velocity = new Vector2(thisBody.velocity.x, bouncingPower);
            }
        }
    }
}
