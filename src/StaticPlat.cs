/*
 * Object the character's hand can grab, in one of two kinds. BOX_TYPE turns its Rigidbody2D
 * Dynamic on contact and, while the player is pushing, sets its horizontal velocity from
 * GameController.sideMove. SWITCHER_TYPE acts as a lever: while pushing, it tilts one degree per
 * frame within -30 to 30 and moves platMoving in step. Hand contact also sets the global isHang
 * flag and changes the character's speed. A REBORNCHARACTER event resets the lever angle.
 */
using UnityEngine;

public class StaticPlat : SpecialComponentBase
{
    #region VARIABLES
    public enum STATIC_TYPE
    {
        BOX_TYPE,SWITCHER_TYPE
    }
    public STATIC_TYPE typeSelected;
    private Rigidbody2D staticPlatBody;
    public GameObject platMoving;
    public enum PLATMOVING_TYPE
    {
        HORIZONTAL,VERTICAL
    }
    public PLATMOVING_TYPE typeMoving;
    private bool isHangThis;
    /// <summary>
    /// Lever angle in degrees, held near -30 to 30 by the checks in OnPlaying. Only SWITCHER_TYPE
    /// uses it.
    /// </summary>
    private float radiant;
    public float speedOfPlatMoving;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        // staticPlatBody stays null when there is no Rigidbody2D, and both BOX_TYPE branches read
        // it, so box objects need one.
        if(gameObject.GetComponent<Rigidbody2D>()!=null)
        {
            staticPlatBody = GetComponent<Rigidbody2D>();

        }
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreRadiant;
    }
    private void RestoreRadiant(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        switch (eventparam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                // Only the angle is cleared. The rotation is written again only while pushing, and
                // platMoving is not moved back.
                radiant = 0.0f;
                break;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreRadiant;
    }
    protected override void OnPlaying()
    {   
        if(isHangThis)
        {
            switch(typeSelected)
            {
                case STATIC_TYPE.BOX_TYPE:
                    if (GameController.Instance.isPushing)
                    {
                        // The horizontal velocity is sideMove times one, and the vertical velocity
                        // is kept, so gravity still acts. Example: a sideMove of -1 gives an x
                        // velocity of -1.
                        staticPlatBody.velocity = new Vector2(GameController.Instance.sideMove * 1.0f, staticPlatBody.velocity.y);
                    }
                    break;
                case STATIC_TYPE.SWITCHER_TYPE:
                    if(GameController.Instance.isPushing)
                    {
                        // A negative sideMove raises the angle and moves platMoving left or down.
                        // A positive one lowers the angle and moves it right or up. Zero changes
                        // nothing.
                        if(GameController.Instance.sideMove < 0.0f)
                        {
                            // The lever moves one degree per frame, so from 0 it reaches the 30
                            // limit after 30 pushing frames. From then on the platform stops
                            // moving in this direction.
                            if(radiant < 30.0f)
                            {
                                radiant++;
                                if(platMoving!=null)
                                {
                                    switch(typeMoving)
                                    {
                                        case PLATMOVING_TYPE.HORIZONTAL:
                                            platMoving.transform.Translate(Vector3.left * speedOfPlatMoving * Time.deltaTime);
                                            break;
                                        case PLATMOVING_TYPE.VERTICAL:
                                            platMoving.transform.Translate(Vector3.down * speedOfPlatMoving * Time.deltaTime);
                                            break;
                                    }
                                }
                            }
                        }
                        else if(GameController.Instance.sideMove > 0.0f)
                        {
                            if(radiant > -30.0f)
                            {
                                radiant--;
                                if (platMoving != null)
                                {
                                    switch (typeMoving)
                                    {
                                        case PLATMOVING_TYPE.HORIZONTAL:
                                            platMoving.transform.Translate(Vector3.right * speedOfPlatMoving * Time.deltaTime);
                                            break;
                                        case PLATMOVING_TYPE.VERTICAL:
                                            platMoving.transform.Translate(Vector3.up * speedOfPlatMoving * Time.deltaTime);
                                            break;
                                    }
                                }
                            }
                        }
                        transform.rotation = Quaternion.Euler(0.0f, 0.0f, radiant);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// This runs on every physics step while the hand overlaps, so the flags and speed changes are
    /// applied again and again.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("MC_HAND"))
        {
            isHangThis = true;
            GameController.Instance.isHang = true;
            switch(typeSelected)
            {
                case STATIC_TYPE.BOX_TYPE:
                    // Nothing in this class makes the box Static again once it is Dynamic.
                    staticPlatBody.bodyType = RigidbodyType2D.Dynamic;
                    if (GameController.Instance.isPushing)
                    {
                        other.GetComponentInParent<MCCapacity>().DecreaseSpeedMove();
                    }
                    else
                    {
                        other.GetComponentInParent<MCCapacity>().StopSpeed();
                    }  
                    // The push tutorial shows on level 0 while tutorials[2] is unset.
                    if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0 && !PlayerBaseManager.Instance.tutorials[2])
                    {
                        HudInGame.Instance.PushTutorial();
                    }
                    break;
                case STATIC_TYPE.SWITCHER_TYPE:
                    other.GetComponentInParent<MCCapacity>().StopSpeed();
                    break;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("MC_HAND"))
        {
            isHangThis = false;
            GameController.Instance.isHang = false;
            // Exit clears both hang flags and restores the character's speed for either kind.
            other.GetComponentInParent<MCCapacity>().ReturnSpeed();
        }
    }
    #endregion
}
