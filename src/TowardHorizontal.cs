/*
 * Moves a platform toward localToward for timeMoving seconds, then back to its start at the same
 * speed, rests there for timeRestoreTimeMoving and repeats. Bodies touching it are parented to it
 * while in contact, so they ride along, and are unparented on exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowardHorizontal : SpecialComponentBase
{
    private Vector3 locationStart;
    public float speedMove;
    public float timeMoving;
    public float timeRestoreTimeMoving;
    public Transform localToward;
    private float timeMovingAgain;
    private bool isResting;
    protected override void OnInit()
    {
        locationStart = transform.position;
        timeMovingAgain = timeMoving;
    }

    protected override void OnPlaying()
    {
        // Example: with timeMoving 2, the platform heads out for two seconds; if it reaches
        // localToward sooner, it waits there until the time runs out.
        if(timeMoving > 0)
        {
            timeMoving -= Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, localToward.position, speedMove * Time.deltaTime);
        } else
        
        {
            transform.position = Vector3.MoveTowards(transform.position, locationStart, speedMove * Time.deltaTime);
        }
        // One restore coroutine per rest at the start; it refills the timer.
        if(transform.position == locationStart && !isResting)
        {
            isResting = true;
            StartCoroutine(OnResetTimeSwap());
        }

    }

    IEnumerator OnResetTimeSwap()
    {
        yield return new WaitForSeconds(timeRestoreTimeMoving);
        timeMoving = timeMovingAgain;
        isResting = false;
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        other.transform.parent = transform;
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        other.transform.parent = null;
    }
}
