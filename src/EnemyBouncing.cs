/*
 * Makes an enemy hop along the ground. Landing on a groundTag collider shows the idle animation,
 * waits timeBeforeBouncing, then plays the bounce animation, and 0.3 seconds later launches the
 * enemy with velocity (firstSideAndSpeed, boucingPower). Each collision exit counts stepSwapSide
 * down, and once it is already zero the horizontal speed and facing are reversed and the counter
 * is reloaded.
 */
using UnityEngine;

public class EnemyBouncing : SpecialComponentBase
{
    private Rigidbody2D thisRigidbody;
    public float firstSideAndSpeed;
    public float timeBeforeBouncing;
    /// <summary>
    /// Copy of the inspector value of stepSwapSide, taken in OnInit and used to reload the
    /// countdown.
    /// </summary>
    private float stepSwapSideAgain;
    public float stepSwapSide;
    public float boucingPower;
    public string groundTag;
    public Animator animationController;
    public string IDLE;
    public string BOUNCING;
    public string AIR;
    
    protected override void OnInit()
    {
        stepSwapSideAgain = stepSwapSide;
        thisRigidbody = gameObject.GetComponent<Rigidbody2D>();
        // The sign of firstSideAndSpeed picks the starting facing: negative mirrors x, positive
        // keeps the x scale, and zero leaves the scale untouched.
        if (firstSideAndSpeed > 0)
        {
            transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y);
        }

        if (firstSideAndSpeed < 0)
        {
            transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y);
        }
    }
    protected override void OnPlaying()
    {
        
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag(groundTag))
        {
            animationController.SetBool(IDLE,true);
            animationController.SetBool(AIR,false);
            StartCoroutine(OnBouncing());
        }
    }

    System.Collections.IEnumerator OnBouncing()
    {
        yield return new WaitForSeconds(timeBeforeBouncing);
        animationController.SetBool(BOUNCING,true);
        animationController.SetBool(IDLE,false);
        StartCoroutine(OnVelocity());
    }
    System.Collections.IEnumerator OnVelocity()
    {
        yield return new WaitForSeconds(.3f);
        thisRigidbody.velocity= new Vector2(firstSideAndSpeed,boucingPower);
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag(groundTag))
        {
            animationController.SetBool(AIR,true);
            animationController.SetBool(BOUNCING,false);
        }
        
        // The countdown runs on every collision exit, not only ground exits. With stepSwapSide 2,
        // exits go 2 to 1, then 1 to 0, and the third exit reverses direction and resets the
        // counter to 2.
        if (stepSwapSide > 0)
        {
            stepSwapSide -= 1;
        }
        else
        {
            stepSwapSide = stepSwapSideAgain;
            firstSideAndSpeed *= -1;
            Vector3 _scale = transform.localScale;
            _scale.x *= -1;
            transform.localScale = _scale;
        }
    }
}
