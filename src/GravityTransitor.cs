/*
 * Each time a collider tagged MC_FOOT enters, flips the global gravity flag and tells the
 * character's MCCapacity to swap its gravity.
 */
using UnityEngine;

public class GravityTransitor : MonoBehaviour
{
    #region VARIABLES
    #endregion
    #region BUILDIN_FUNCTION
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            GameController.Instance.isGravityNegative = !GameController.Instance.isGravityNegative;
            other.gameObject.GetComponentInParent<MCCapacity>().SwapGravity();
        }
    }
    #endregion
}
