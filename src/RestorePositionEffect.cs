/*
 * Records the world position, local scale and world rotation of the first child in Start. It puts
 * them back 0.2 seconds after each REBORNCHARACTER event. The child can be knocked around during
 * play and returns to its starting pose on rebirth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RestorePositionEffect : MonoBehaviour
{
    #region VARIABLES
    private Vector3 localStart;
    private Vector3 scaleDefault;
    private Quaternion eulerDefault;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        // GetChild(0) requires at least one child. The snapshot is taken only once, so any later
        // change to the start pose is not recorded.
        localStart = transform.GetChild(0).transform.position;
        scaleDefault = transform.GetChild(0).transform.localScale;
        eulerDefault = transform.GetChild(0).transform.rotation;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreStatus;
    }
    private void RestoreStatus(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        switch(eventParam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                StartCoroutine(RollBackPosition());
                break;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreStatus;
    }
    #endregion
    #region CUSTOM_FUNCTION
    IEnumerator RollBackPosition()
    {
        yield return new WaitForSeconds(0.2f);
        transform.GetChild(0).transform.position = localStart;
        transform.GetChild(0).transform.localScale = scaleDefault;
        transform.GetChild(0).transform.rotation = eulerDefault;
    }
    #endregion   
}
