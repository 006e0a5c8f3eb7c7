/*
 * Sets a body's velocity on one axis, vertical or horizontal, to speedAndFirstSide, whose sign
 * flips every timeBeforeSwapSide seconds. Each frame starts an OnMove coroutine. It applies the
 * speed after timeCooldownMove, uses the sign current at that moment and leaves the other axis
 * unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VelocityLoop : SpecialComponentBase
{
    private Rigidbody2D circleGroundBody;
    private float timeSwapSideReset;
    private bool isFaceRight;
    public bool isVertical;
    public float speedAndFirstSide;
    public float timeCooldownMove;
    public float timeBeforeSwapSide;


    protected override void OnInit()
    {
        circleGroundBody = GetComponent<Rigidbody2D>();
        timeSwapSideReset = timeBeforeSwapSide;
    }

    protected override void OnPlaying()
    {
        StartCoroutine(OnMove());
        if (timeBeforeSwapSide > 0)
        {
            timeBeforeSwapSide -= Time.deltaTime;
        }
        else
        {
            timeBeforeSwapSide = timeSwapSideReset;
            // Example: 3 becomes -3, reversing direction.
            speedAndFirstSide *= -1;
        }

    }
    IEnumerator OnMove()
    {
        yield return new WaitForSeconds(timeCooldownMove);
        if (isVertical)
        {
            circleGroundBody.velocity = new Vector2(circleGroundBody.velocity.x, speedAndFirstSide);
        }
        else
        {
            circleGroundBody.velocity = new Vector2(speedAndFirstSide, circleGroundBody.velocity.y);
        }


    }
}
