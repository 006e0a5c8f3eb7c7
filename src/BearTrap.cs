/*
 * Plays the BearTrapAttack animation when any collider enters the trigger, and ends the match
 * through GameMatchStateControl.MakeGameOver only when that collider is tagged MC_FOOT.
 */
using UnityEngine;

public class BearTrap : SpecialComponentBase
{
    private Animator animationController;
    protected override void OnInit()
    {
        animationController = GetComponent<Animator>();
    }
    protected override void OnPlaying()
    {
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        animationController.Play("BearTrapAttack");
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            GameMatchStateControl.MakeGameOver();
        }
    }
}
