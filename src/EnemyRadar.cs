/*
 * Makes the parent guard chase the MC while the MC stays inside this trigger, updating the chase
 * direction on every stay callback. When the MC leaves, the guard goes back to patrol and the walk
 * animation.
 */
using UnityEngine;

public class EnemyRadar : MonoBehaviour
{
    private EnemyGuard parentConstructor;
    private EnemyGuardAnimator guardAnimator;

    private void Start()
    {
        parentConstructor = gameObject.GetComponentInParent<EnemyGuard>();
        guardAnimator = gameObject.GetComponentInParent<EnemyGuardAnimator>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC"))
        {
            // Example: MC at (5,0) and guard at (2,0) give (3,0), normalized to (1,0), so the
            // guard chases to the right at full speedChase.
            Vector2 _directionTowast = other.transform.position - parentConstructor.transform.position;
            _directionTowast.Normalize();
            parentConstructor.directionChasing = _directionTowast;
            parentConstructor.isChasing = true;
            
            guardAnimator.PlayAnimationChasing();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC"))
        {
            parentConstructor.isChasing = false;
            
            guardAnimator.PlayAnimationWalk();
        }
    }
    
}
