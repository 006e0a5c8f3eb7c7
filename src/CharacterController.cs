/*
 * Removes or retags a character object when the match broadcasts a state through GenericDelegate,
 * with doll instances (isDoll true) and live instances handled on opposite events. Start
 * subscribes and OnDestroy unsubscribes, so the handler runs only while the object exists.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    /// <summary>
    /// Filled in Start and retagged on game over while swimming.
    /// </summary>
    Collider2D thisCollider;
    public bool isDoll;
    // Start is called before the first frame update
    void Start()
    {
        // Each pass overwrites thisCollider, so it ends holding the result for the last child
        // only; with no children it stays null.
        for(int i=0; i<transform.childCount; i++)
        {
            thisCollider = transform.GetChild(i).GetComponentInChildren<Collider2D>();
        }    
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DestroyCharacter;
        //end
    }
    void DestroyCharacter(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch(eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
            // On game over a live character is destroyed unless swimming; while swimming it
            // survives and only its collider loses its tag.
            if(!GameController.Instance.isSwim)
            {
                if(!isDoll)
                {
                    Destroy(this.gameObject);
                }
            }    
            else if(isDoll == false)
            {
                thisCollider.tag = "Untagged";
            }
            break;
            
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
            if(isDoll) 
            {
                Destroy(this.gameObject);
            }
            break;
            
            case GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER:
            if(!isDoll)
            {
                Destroy(this.gameObject);
            }
            break;
            
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
            if(isDoll)
            {
                Destroy(this.gameObject);
            }
            break;
            
            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
            if(!isDoll)
            {
                Destroy(this.gameObject);
            }
            break;
        }
    }
    void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DestroyCharacter;
    }
}
