/*
 * Trap that falls while the character stands on it and climbs back afterwards. Contact with
 * MC_FOOT makes the body Dynamic, so gravity pulls the trap down. Half a second after contact
 * ends, the body turns Static and OnPlaying moves it back toward its start at speedUp units per
 * second. Once it reaches the start, isCanDrop is set and the movement stops until the next
 * contact.
 */
using UnityEngine;

public class StampingTrap : SpecialComponentBase
{
    #region VARIABLES
    private Rigidbody2D trapBody;
    private bool isCanDrop;
    public float speedUp;
    private Vector3 localStart;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        localStart = transform.position;
        trapBody = GetComponent<Rigidbody2D>();
    }
    protected override void OnPlaying()
    {
        if(!isCanDrop)
        {
            transform.position = Vector3.MoveTowards(transform.position, localStart, speedUp * Time.deltaTime);
        }
        // Exact equality works because MoveTowards lands precisely on the target. The body is
        // Static from the start of the return, so it stays there.
        if(transform.position == localStart)
        {
            isCanDrop = true;
        }
    }
    private void OnCollisionStay2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            trapBody.bodyType = RigidbodyType2D.Dynamic;
            isCanDrop = true;
            // Cancelling the pending reset keeps the trap falling if contact resumes within the
            // half second.
            CancelInvoke("ChangeDropStatus");
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            Invoke("ChangeDropStatus", 0.5f);
        }
    }
    private void ChangeDropStatus()
    {
        isCanDrop = false;
        trapBody.bodyType = RigidbodyType2D.Static;
    }
    #endregion
}
