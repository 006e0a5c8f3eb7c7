/*
 * Fires a laser in repeating cycles. While timeWaitToOn counts down, the line is collapsed to a
 * point. After that, a raycast toward pointRange runs each frame for timeDuration seconds. The
 * line ends at the hit point, or at pointRange when nothing is hit, and a hit on the mcFootTag
 * object ends the match. ResetTimeWaitToOn restores the wait and so starts the next cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VisualLaser : SpecialComponentBase
{
    private LineRenderer  laserRenderer;
    private RaycastHit2D laserHit;
    private float timeWaitToOnAgain;
    public float timeWaitToOn;
    public float timeDuration;
    public GameObject pointRange;
    public string mcFootTag;
    public string groundTag;
    protected override void OnInit()
    {
        laserRenderer = GetComponent<LineRenderer>();
        timeWaitToOnAgain = timeWaitToOn;

    }

    protected override void OnPlaying()
    {
        if(timeWaitToOn > 0)
        {
            timeWaitToOn -= Time.deltaTime;
            ScaleIgnore();
            // Started once as the wait runs out; the restore ends the burst after timeDuration.
            if (timeWaitToOn <= 0)
            {
                StartCoroutine(ResetTimeWaitToOn());
            }
        } else
        {
            // The second argument is a direction: from the emitter toward pointRange.
            laserHit = Physics2D.Raycast(transform.position, pointRange.transform.position - transform.position);
            // The ray has no length limit, so a collider beyond pointRange is still hit and the
            // line is drawn out to it.
            if (laserHit.collider)
            {
                ScaleToHitPoint();
                if (laserHit.collider.CompareTag(mcFootTag))
                {
                    GameMatchStateControl.MakeGameOver();

                }
                Debug.Log("hit");
            }
            else
            {
                ScaleOverSize();
            }
        }
    }
    void ScaleToHitPoint()
    {
        laserRenderer.SetPosition(0, transform.position);
        laserRenderer.SetPosition(1, laserHit.point);
    }
    void ScaleOverSize()
    {
        laserRenderer.SetPosition(0, transform.position);
        laserRenderer.SetPosition(1, pointRange.transform.position);
    }
    /// <summary>
    /// Both ends sit on the emitter, so no line shows.
    /// </summary>
    void ScaleIgnore()
    {
        laserRenderer.SetPosition(0, transform.position);
        laserRenderer.SetPosition(1, transform.position);

    }
    IEnumerator ResetTimeWaitToOn()
    {
        yield return new WaitForSeconds(timeDuration);
        timeWaitToOn = timeWaitToOnAgain;
    }
}
