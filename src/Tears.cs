/*
 * Drop that destroys itself when it hits an object tagged GROUND, or when a REBORNCHARACTER or
 * GAMENEWLEVEL event arrives. As a result, no drops remain after rebirth or a level change. It
 * listens on the shared game-match delegate from Start until OnDestroy.
 */
using UnityEngine;

public class Tears : MonoBehaviour
{
    #region VARIABLES
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DestroyTears;
    }
    private void DestroyTears(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                Destroy(gameObject);
                break;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DestroyTears;
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("GROUND"))
        {
            Destroy(gameObject);
        }    
    }
    #endregion
}
