/*
 * While a collider tagged MC_FOOT is inside, moves the character to areaLanding's position if the
 * parent TeleportManager's cooldown has run out, then restarts that cooldown. Gates under one
 * manager share the cooldown, so the character cannot chain teleports faster than timeReadyToUse.
 */
using UnityEngine;

public class TeleportGate : MonoBehaviour
{
    #region VARIABLES
    private TeleportManager teleportConstructor;
    public GameObject areaLanding;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        teleportConstructor = gameObject.GetComponentInParent<TeleportManager>();
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            if(teleportConstructor.timeTeleportCoolDown <= 0.0f)
            {
                other.GetComponentInParent<MCCapacity>().transform.position = areaLanding.transform.position;
                teleportConstructor.OnResetDelayTimeToUse();
            }
        }
    }
    #endregion
}
