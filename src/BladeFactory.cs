using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BladeFactory : SpecialComponentBase
{
    private Vector3 startLocal;
    private SpriteRenderer thisRenderer;
    private Collider2D thisCollider;
    private bool isMoveUp;
    public float speedMove;
    public float timeBeforeMoveDown;
    public GameObject bladeMachine;
    public GameObject localMoveUp;
    protected override void OnInit()
    {
        startLocal = bladeMachine.transform.position;
        thisRenderer = gameObject.GetComponent<SpriteRenderer>();
        thisCollider = gameObject.GetComponent<Collider2D>();
    }
    protected override void OnPlaying()
    {
        if (isMoveUp)
        {
            bladeMachine.transform.position = Vector3.MoveTowards(bladeMachine.transform.position, localMoveUp.transform.position,
            speedMove * Time.deltaTime);
        }
        else
        {
            bladeMachine.transform.position = Vector3.MoveTowards(bladeMachine.transform.position, startLocal,
            speedMove * Time.deltaTime);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider starts the rise and a MoveDown timer; the hero's foot also hides and
        // disables this trigger.
        isMoveUp = true;
        StartCoroutine(MoveDown());
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            thisRenderer.color = Color.clear;
            thisCollider.enabled = false;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            thisRenderer.color = Color.red;
        }
    }
    private IEnumerator MoveDown()
    {
        yield return new WaitForSeconds(timeBeforeMoveDown);
        isMoveUp = false;
        // This moves one frame's step toward the start and OnPlaying goes on from there; the
        // trigger is enabled again right away.
        bladeMachine.transform.position = Vector3.MoveTowards(bladeMachine.transform.position, startLocal, 
        speedMove * Time.deltaTime);
        thisCollider.enabled = true;
    }
}
