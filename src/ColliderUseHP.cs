using UnityEngine;
// On Collider-Component has effect HP feature, and when collision is conflict with a body, a range of HP descends gradually, when HP value return zero, will not use this object any more 
public class ColliderUseHP : MonoBehaviour
{
    private Collider2D thisCollider;
    private int hpStart;
    private Animator animationController;
    public int hpCurrent;

    private void Start()
    {
        hpStart = hpCurrent;
        thisCollider = gameObject.GetComponent<Collider2D>();
        animationController = GetComponent<Animator>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreHP;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Only bodies with a Rigidbody2D count as hits, and each hit takes 1.
        if (other.gameObject.GetComponent<Rigidbody2D>() != null)
        {
            // With hpCurrent 3 it breaks on the fourth hit: three hits bring it to zero, and the
            // next hit disables it.
            if(hpCurrent > 0)
            {
                hpCurrent -= 1;
            }
            else
            {
                hpCurrent = 0;
                thisCollider.enabled = false;
                animationController.SetBool("BROKEN", true);
            }
        }
    }
    private void RestoreHP(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        if(eventParam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            // The value set in the inspector at Start is the one rebirth restores.
            hpCurrent = hpStart;
            thisCollider.enabled = true;
            animationController.SetBool("BROKEN", false);
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreHP;
    }
}
