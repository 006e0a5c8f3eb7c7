/*
 * Mirrors the parent horizontally whenever any collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class EnemyBackStack : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Vector3 _scale = transform.parent.localScale;
        _scale.x *= -1;
        transform.parent.localScale = _scale;
    }
}
