/*
 * Moves a patrolling guard horizontally whenever OnPlaying runs. It moves at speedTrack while
 * patrolling, or at speedChase times the x of directionChasing while isChasing is set; EnemyRadar
 * sets both. FlipFace, called by AreaChecker, mirrors the sprite, reverses the patrol speed and
 * ends any chase, and a GAMEOVER event also ends the chase.
 */
using UnityEngine;

public class EnemyGuard : SpecialComponentBase
{
    private Rigidbody2D enemyGuardBody;
    public Vector2 directionChasing;
    public float speedTrack;
    private float speedChaseAgain;
    public float speedChase;
    private float speedTrackAgain;
    public float timeTrack;
    /// <summary>
    /// When true, OnPlaying never changes the body's velocity.
    /// </summary>
    public bool isTree;
    private bool faceRight;

    public bool isChasing;
    
    protected override void OnInit()
    {
        enemyGuardBody = GetComponent<Rigidbody2D>();
        speedChaseAgain = speedChase;
        speedTrackAgain = speedTrack;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += StopChasing;
    }

    void StopChasing(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        if (eventstate == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER)
        {
            isChasing = false;
        }
    }
    protected override void OnPlaying()
    {
        if (!isTree)
        {
            if (!isChasing)
            {
                // The current vertical velocity is kept, so only horizontal motion is overridden.
                enemyGuardBody.velocity = new Vector2(speedTrack,enemyGuardBody.velocity.y);
            }
            else
            {
                // directionChasing is normalized, so its x lies between -1 and 1; a target almost
                // straight above gives an x near 0 and the guard barely moves.
                enemyGuardBody.velocity = new Vector2(speedChase * directionChasing.x,enemyGuardBody.velocity.y);
            }     
        }
    }
    
    public void FlipFace()
    {
        faceRight = !faceRight;
        Vector3 _scale = transform.localScale;
        _scale.x *= -1;
        transform.localScale = _scale;
        // Only speedTrack changes sign, because the chase speed takes its direction from
        // directionChasing instead.
        speedTrack *= -1;
        isChasing = false;
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= StopChasing;
    }
}
