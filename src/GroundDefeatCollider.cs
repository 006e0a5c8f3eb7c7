/*
 * Turns off colliderActive once this trigger touches an object tagged GROUND. It turns the
 * collider back on half a second after a REBORNCHARACTER event. The handler is added to the shared
 * game-match delegate in Start and removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundDefeatCollider : MonoBehaviour
{
    #region VARIABLES
    public Collider2D colliderActive;
    #endregion
    #region BUILDIN_FUNCTION
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("GROUND"))
        {
            colliderActive.enabled = false;
        }
    }
    private void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += EnablaColliderActive;
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate  -= EnablaColliderActive;
    }
    #endregion
    #region CUSTOM_FUNCTION
    private void EnablaColliderActive(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        switch (eventparam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                StartCoroutine(DelayEnableCollider());
                break;
        }
    }
    /// <summary>
    /// Because of the half-second wait, the collider stays off briefly after rebirth. Each reborn
    /// event starts its own coroutine.
    /// </summary>
    private IEnumerator DelayEnableCollider()
    {
        yield return new WaitForSeconds(0.5f);
        colliderActive.enabled = true;
    }
    #endregion
}
