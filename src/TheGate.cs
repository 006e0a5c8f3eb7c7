/*
 * Opens the gate animation while an MC_FOOT collider stays inside it and the collected keys equal
 * the number needed.
 */
using UnityEngine;

public class TheGate : MonoBehaviour
{
    public Animator animationController;
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT") && GameMatchManager.Instance.keyCollected == GameMatchManager.Instance.keyNumberNeed)
        {
            animationController.SetBool("OPEN", true);
        }

    }
}
