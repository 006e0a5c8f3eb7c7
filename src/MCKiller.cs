/*
 * Ends the match when the MC's foot collider enters this trigger, calling MakeGameOver and
 * clearing the player's temporary data. The two public methods switch the trigger off and on.
 */
using UnityEngine;

public class MCKiller : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            GameMatchStateControl.MakeGameOver();
            PlayerBaseManager.Instance.ClearTemp();
        }
        
    }
    public void OnDisableCollider()
    {
        gameObject.GetComponent<Collider2D>().enabled = false;
    }
    public void OnEnableCollider()
    {
        gameObject.GetComponent<Collider2D>().enabled = true;
    }
}
