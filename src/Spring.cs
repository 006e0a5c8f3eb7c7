/*
 * Bounce pad. When a collider tagged MC_FOOT lands on it, the character's Rigidbody2D velocity is
 * replaced by straight up at velocity units per second, which also drops any sideways motion. The
 * pad then sinks 0.2 units.
 */
using UnityEngine;

public class Spring : SpecialComponentBase
{
    #region VARIABLES
    private Vector2 direction;
    public float velocity;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        
    }
    protected override void OnPlaying()
    {
        
    }
    #endregion
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            direction = Vector2.up;
            other.gameObject.GetComponentInParent<Rigidbody2D>().velocity = direction * velocity;
            var localPos = transform.position;
            localPos.y -= 0.2f;
            transform.position = localPos;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            var localPos = transform.position;
            localPos.y += 0.2f;
            transform.position = localPos;
            // Leaving the pad lifts it back 0.2 units and sets the global jump count to 1.
            GameController.Instance.numberJump = 1;
        }
    }
}
