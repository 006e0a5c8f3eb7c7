/*
 * Destroys its effect object timeDuration seconds after DestroyFX is called; with isSpine set,
 * Start begins that countdown on its own.
 */
using UnityEngine;

public class FXcontroler : MonoBehaviour
{
    public bool isSpine;
    public float timeDuration;

    void Start()
    {
        if (isSpine)
        {
            DestroyFX();
        }
    }

    public void DestroyFX()
    {
        StartCoroutine(WaitToDestroy());
    }

    System.Collections.IEnumerator WaitToDestroy()
    {
        yield return new WaitForSeconds(timeDuration);
        Destroy(gameObject);
    }
}
