/*
 * Pressure trigger for a cannon. When a collider tagged MC_FOOT enters, it asks the parent
 * CanonCollision to fire one shot and sinks itself 0.2 units. On exit it rises by the same 0.2
 * units.
 */
using UnityEngine;

public class GunTrigger : MonoBehaviour
{
    #region VARIABLES
    private CanonCollision parentConstructor;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        // The lookup searches this object and its parents, so the trigger must sit on or under a
        // CanonCollision.
        parentConstructor = gameObject.GetComponentInParent<CanonCollision>();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            parentConstructor.FireOneShot();
            var localPos = transform.position;
            localPos.y -= 0.2f;
            transform.position = localPos;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            var localPos = transform.position;
            localPos.y += 0.2f;
            transform.position = localPos;
        }
    }
    #endregion
    #region CUSTOM_FUNCTION
    #endregion
}
