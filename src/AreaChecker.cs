/*
 * Turns the parent EnemyGuard around through FlipFace whenever this trigger stops overlapping a
 * collider tagged GROUND.
 */
using UnityEngine;

public class AreaChecker : MonoBehaviour
{
    private EnemyGuard parentConstructor;

    private void Start()
    {
        parentConstructor = gameObject.GetComponentInParent<EnemyGuard>();
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("GROUND"))
        {
            parentConstructor.FlipFace();
        }
    }
}
