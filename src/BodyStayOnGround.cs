/*
 * Keeps a thrown body pointed along its flight and pins it where it lands. Before landing,
 * OnPlaying turns the object each frame to face its velocity, and the first contact with a
 * GROUND-tagged object makes the body static, turns off its collider and stops the turning. It
 * also subscribes to the match event and destroys itself on REBORNCHARACTER, unsubscribing in
 * OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BodyStayOnGround : SpecialComponentBase
{
    private Rigidbody2D thisBody;
    private Collider2D thisCollider;
    private bool isCollision;
    protected override void OnInit()
    {
        thisBody = gameObject.GetComponent<Rigidbody2D>();
        thisCollider = gameObject.GetComponent<Collider2D>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DestroyWithGameMatchEvent;
    }
    private void DestroyWithGameMatchEvent(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            Destroy(gameObject);
        }
    }
    protected override void OnPlaying()
    {
        if (isCollision == false)
        {
            Vector2 vect = thisBody.velocity;
            // Atan2 gives the heading of the velocity, so a velocity of (1, 1) yields a z angle of
            // 45 degrees.
            float angle = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg;
            transform.eulerAngles = new Vector3(0f, 0f, angle);
        }
    }
    //Check collition to stay on the round
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("GROUND"))
        {
            isCollision = true;
            thisBody.bodyType = RigidbodyType2D.Static;
            thisCollider.enabled = false;
        }
    }
    //Unregister Event
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DestroyWithGameMatchEvent;
    }
}
