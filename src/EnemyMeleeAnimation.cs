/*
 * Plays a short attack animation when a collider tagged mcTag enters this trigger, setting the
 * ATTACK flag and clearing it 0.2 seconds later.
 */
using UnityEngine;

public class EnemyMeleeAnimation : MonoBehaviour
{
    public Animator animationController;
    public string mcTag;
    public string ATTACK;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(mcTag))
        {
            animationController.SetBool(ATTACK,true);
            StartCoroutine(EndAttack());
        }
    }

    System.Collections.IEnumerator EndAttack()
    {
        yield return new WaitForSeconds(.2f);
        animationController.SetBool(ATTACK,false);
    }
}
