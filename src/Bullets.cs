using UnityEngine;
//Bullet trigger Un-Active when instance was clear once time
public class Bullets : MonoBehaviour
{
    public float timeDisable;
    private void OnEnable()
    {
        // Every time the object is enabled, a timer starts to disable it after timeDisable
        // seconds.
        Invoke("OnUnActive", timeDisable);
    }
    private void OnDisable()
    {
        // Cancelling here stops a timer left over from a recycled bullet from cutting short its
        // next flight.
        CancelInvoke();
    }
    private void OnUnActive()
    {
        gameObject.SetActive(false);
    }
}
