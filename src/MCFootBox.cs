/*
 * Tracks the hero's ground and water contact through trigger callbacks on a foot collider and
 * writes it into GameController. Landing resets numberJump and, for active type 0 on solid ground
 * outside water, plays a landing effect and sound. Game over disables the collider and reborn
 * enables it again.
 */
using UnityEngine;

public class MCFootBox : MonoBehaviour
{

    private void Start() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ActiveWithGameOver;
    }


    //count is ground
    private void OnTriggerStay2D(Collider2D other) 
    {
        // Setting isGround in Stay as well as Enter restores it each physics step while any GROUND
        // overlap remains.
        if (other.gameObject.CompareTag("GROUND"))
        {
            GameController.Instance.isGround = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.CompareTag("GROUND"))
        {
            // With two overlapping ground colliders, leaving one sets false, but Stay from the
            // other sets it true again on the next step.
            GameController.Instance.isGround = false;
        } 

        if(other.gameObject.CompareTag("WATER"))
        {
            GameController.Instance.isSwim = false;
        } 
    }

    //control soundtrack from ground
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.CompareTag("GROUND"))
        {
            //number x2 jump
            GameController.Instance.numberJump = 0;

            // A GROUND trigger zone resets numberJump but plays nothing; only solid ground, out of
            // water, with active id 0, gets the landing effect.
            if(GameMatchManager.Instance.idCharacterTypeActive == 0 && !GameController.Instance.isSwim&&!other.isTrigger)
            {
                InsertFXHitGround();
                SoundEffectManager.Instance.PlaySoundEffect(1,0, 0.5f);
            }
        }     

        if(other.gameObject.CompareTag("WATER"))
        {
            GameController.Instance.isSwim = true;
            SoundEffectManager.Instance.PlaySoundEffect(2,5, 0.5f);
        }
    }

    void InsertFXHitGround()
    {
        if(!GameController.Instance.isGravityNegative)
        {
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[3].fxCore, transform.position, Quaternion.Euler(0f,0f,0f));
        }    
        else
        {
            // Rotated 180 degrees about z under inverted gravity.
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[3].fxCore, transform.position, Quaternion.Euler(0f,0f,180f));
        }      
    }

    void ActiveWithGameOver(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        switch(eventParam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
            // With the collider off, no further ground or water callbacks arrive until reborn.
            gameObject.GetComponent<Collider2D>().enabled = false;
            break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
            gameObject.GetComponent<Collider2D>().enabled = true;
            break;
        }    
    }
    private void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ActiveWithGameOver;
    }
}
