/*
 * Moves an object down to areaLanding and back on a timer. The countdown runs only while the
 * object sits exactly at its start point. Once the countdown drops below zero, the object moves
 * down at speedDown. A coroutine restores the countdown after timeHoldOfDown, and the object then
 * rises at speedUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowardDown : SpecialComponentBase
{
    private Vector3 locationStart;
    private float timeWaitDownAgain;
    public float speedDown;
    public float speedUp;
    public float timeWaitToDown;
    public float timeHoldOfDown;
    public GameObject areaLanding;

    protected override void OnInit()
    {
        timeWaitDownAgain = timeWaitToDown;
        locationStart = transform.position;
    }

    protected override void OnPlaying()
    {
        // Exact position equality: the wait resumes only once MoveTowards has landed on the start
        // point.
        if (transform.position == locationStart)
        {
            timeWaitToDown -= Time.deltaTime;
        }

        if (timeWaitToDown < 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, areaLanding.transform.position, speedDown * Time.deltaTime);
            StartCoroutine(OnTransformUp());
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, locationStart, speedUp * Time.deltaTime);
        }
    }
    IEnumerator OnTransformUp()
    {
        yield return new WaitForSeconds(timeHoldOfDown);
        timeWaitToDown = timeWaitDownAgain;
    }

}
