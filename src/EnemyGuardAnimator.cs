/*
 * Drives the guard's CHASING animator flag. EnemyRadar calls PlayAnimationChasing and
 * PlayAnimationWalk as the MC enters or leaves range. Broadcast events clear the flag when the
 * match is over or won, or when the MC's collider is disabled.
 */
using UnityEngine;

public class EnemyGuardAnimator : MonoBehaviour
{
    private Animator animationController;
    private void Start()
    {
        animationController = GetComponent<Animator>();
        // Both subscriptions are made in Start and removed in OnDestroy.
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += EndChaseWithInvisible;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += EndChaseWithGameMatch;
        
    }

    private void EndChaseWithGameMatch(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER
            || eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEWIN)
        {
            animationController.SetBool("CHASING",false);
        }
        
    }
    private void EndChaseWithInvisible(MCEventState.MC_STATE eventstate)
    {
        // Only DISABLE_COLLIDER is handled here. ENABLE_COLLIDER does not bring the chase
        // animation back; it returns on the radar's next call to PlayAnimationChasing.
        if (eventstate == MCEventState.MC_STATE.DISABLE_COLLIDER)
        {
            animationController.SetBool("CHASING",false);
        }
    } 
    public void PlayAnimationWalk()
    {
        animationController.SetBool("CHASING", false);
    }

    public void PlayAnimationChasing()
    {
        animationController.SetBool("CHASING", true);
    }

    private void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= EndChaseWithInvisible;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= EndChaseWithGameMatch;
    }
}
