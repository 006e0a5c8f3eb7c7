/*
 * Drives one playable hero: per-frame gravity shaping, horizontal movement from on-screen or
 * keyboard input, facing, single or double jumps, footstep sounds and camera follow, all gated on
 * idCharacterType matching GameMatchManager's active id. OnInit captures defaults, subscribes to
 * match events and freezes non-active heroes as Static bodies; OnPlaying runs the per-frame logic.
 * GameMatchControl handles swap, win, game over, reborn and new-level events, handing position and
 * facing between heroes through GameMatchManager and spawning skin, ragdoll and effect prefabs.
 * Input and contact state are shared through GameController.Instance, which the foot box and rope
 * catcher also write.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class MCCapacity : SpecialComponentBase
{
    // var constructor
    public float speedMove;
    /// <summary>
    /// Copy of the inspector speedMove taken in OnInit; ReturnSpeed restores from it after
    /// StopSpeed or DecreaseSpeedMove.
    /// </summary>
    private float speedMoveReset;
    /// <summary>
    /// Starts false and is toggled only by FlipFace together with the sign of localScale.x; it is
    /// published to GameMatchManager.mcFaceRight so a swapped-in hero can copy it.
    /// </summary>
    private bool isFaceRight;
    public float heightJump;
    private bool isLive;
    //end

    private Rigidbody2D mcBody;
    /// <summary>
    /// Copied each frame from GameController; nonzero means on-screen input drives movement, zero
    /// falls back to the keyboard axis.
    /// </summary>
    private float sideMove;
    private float scaleTime;
    //end

    //effect
    GameObject fxOfMC;

    /// <summary>
    /// Its y is reapplied on swap and reborn so a y flip from inverted gravity is set or undone
    /// explicitly.
    /// </summary>
    Vector3 defaultScale;
    /// <summary>
    /// World position at init; a hero swapped out is parked back here.
    /// </summary>
    Vector3 startLocal;
    //end

    //camera follow
    Rigidbody2D cameraBody;

    //growth
    public enum MC_GRAVITY{PALADIN_GRAVITY,PIREST_GRAVITY, ROUGER_GRAVITY};
    /// <summary>
    /// Picks the per-hero tuning: footstep gap, falling gravityScale, step volume and game-over
    /// sound.
    /// </summary>
    public MC_GRAVITY mcGravity;
    /// <summary>
    /// When true the hero can jump in the air as well as from the ground.
    /// </summary>
    public bool isCanX2Jumping;
    //end

    //sound
    public int idCharacterType;
    /// <summary>
    /// Grows by deltaTime on every active frame and is zeroed when a footstep plays.
    /// </summary>
    float currentStepSoundCooldown;
    /// <summary>
    /// Minimum seconds between footsteps.
    /// </summary>
    float limitStepSoundCooldown;
    /// <summary>
    /// Per-hero gap saved so it can be restored once pushing ends.
    /// </summary>
    float limitStepSoundCooldownAgain;
    //end
    

    //override init
    protected override void OnInit()
    {
        mcBody = GetComponent<Rigidbody2D>();
        defaultScale = transform.localScale;

        // Read before anything can lower speedMove, so this is the inspector value.
        speedMoveReset = speedMove;

        isLive = true;
        // World position despite the field name.
        startLocal = transform.position;

        // Paired with the unsubscribe in OnDestroy.
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += GameMatchControl;

        //camera
        cameraBody = CameraFollow.Instance.GetComponent<Rigidbody2D>();

        //init follower
        InsertCharacterPlayer();
        // The skin spawned just above stays a child of this transform; detaching only this object
        // from its former parent lets it move on its own.
        transform.parent = null;
        //end

        //step sound cooldown
        switch(mcGravity)
        {
            // PALADIN_GRAVITY waits 0.4 s between steps, PIREST_GRAVITY 0.3 s, ROUGER_GRAVITY 0.2
            // s.
            case MC_GRAVITY.PALADIN_GRAVITY:
            limitStepSoundCooldown = 0.4f;
            break;

            case MC_GRAVITY.PIREST_GRAVITY:
            limitStepSoundCooldown = 0.3f;
            break;

            case MC_GRAVITY.ROUGER_GRAVITY:
            limitStepSoundCooldown = 0.2f;
            break;
        }
        limitStepSoundCooldownAgain = limitStepSoundCooldown;
        //end

        //lock control
        if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
        {
            // Only the active hero is simulated; the others stay Static until a swap makes one
            // Dynamic.
            mcBody.bodyType = RigidbodyType2D.Dynamic;
        }    
        else 
        {
            mcBody.bodyType = RigidbodyType2D.Static;
        }   
        //end    
    }
    // end
    
    //override playing
    protected override void OnPlaying()
    {
        // gravity setting
        if(!GameController.Instance.isGravityNegative)
        {
            // With normal gravity, falling raises gravityScale to 6 or 4 so descent accelerates
            // faster than ascent, and fall speed is clamped: y of -14 becomes -10. Rising or
            // resting uses 1. The sign of gravityScale set here later picks the jump direction.
            if(mcBody.velocity.y < 0f)
            {
                switch(mcGravity)
                {
                    case MC_GRAVITY.PALADIN_GRAVITY:
                    mcBody.gravityScale = 6f;
                    break;
                    case MC_GRAVITY.PIREST_GRAVITY:
                    mcBody.gravityScale = 4f;
                    break;
                    case MC_GRAVITY.ROUGER_GRAVITY:
                    mcBody.gravityScale = 4f;
                    break;
                }
                if(mcBody.velocity.y < -10f)
                {
                    mcBody.velocity = new Vector2(mcBody.velocity.x,-10f);
                }
            }
            else
            {
                mcBody.gravityScale = 1f;
            }
        }    
        else if(GameController.Instance.isGravityNegative)
        {
            // Mirror of the normal case: under inverted gravity falling means positive y, so the
            // scale goes to -6 or -4, speed is clamped at 10, and otherwise -1 is used.
            if(mcBody.velocity.y > 0f)
            {
                switch(mcGravity)
                {
                    case MC_GRAVITY.PALADIN_GRAVITY:
                    mcBody.gravityScale = -6f;
                    break;
                    case MC_GRAVITY.PIREST_GRAVITY:
                    mcBody.gravityScale = -4f;
                    break;
                    case MC_GRAVITY.ROUGER_GRAVITY:
                    mcBody.gravityScale = -4f;
                    break;
                }
                if(mcBody.velocity.y > 10f)
                {
                    mcBody.velocity = new Vector2(mcBody.velocity.x,10f);
                }
            }
            else
            {
                mcBody.gravityScale = -1f;
            }
        }    

        //control
        if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
        {
            // The active hero publishes facing and position every frame so the hero swapped in
            // next can take them over.
            GameMatchManager.Instance.mcFaceRight = isFaceRight;
            GameMatchManager.Instance.mcLocal = transform.position;

            //camera
            Vector2 cameraVelocity = transform.position - CameraFollow.Instance.transform.position;
            if(cameraBody.bodyType == RigidbodyType2D.Dynamic) cameraBody.velocity = cameraVelocity * CameraFollow.Instance.speedFollow;
            

            //control move side
            sideMove = GameController.Instance.sideMove;

            currentStepSoundCooldown += Time.deltaTime;

            if(sideMove != 0)
            {
                // Only x is overwritten, so gravity and jump velocity on y are kept.
                if(mcBody.bodyType == RigidbodyType2D.Dynamic) mcBody.velocity = new Vector2(sideMove*speedMove, mcBody.velocity.y);

                // A step needs both the gap elapsed and ground contact: with a 0.3 s gap, holding
                // input plays about one step every 0.3 s while grounded.
                if(currentStepSoundCooldown > limitStepSoundCooldown && GameController.Instance.isGround == true)
                {
                    switch(mcGravity)
                    {
                        case MC_GRAVITY.PALADIN_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,5,0.2f);
                        break;

                        case MC_GRAVITY.PIREST_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,5,0.1f);
                        break;

                        case MC_GRAVITY.ROUGER_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,5,0.1f);
                        break;
                    }
                    currentStepSoundCooldown = 0f;
                }

                if(GameController.Instance.isPushing)
                {
                    // Pushing slows footsteps to 0.7s; the per-hero value comes back afterward.
                    limitStepSoundCooldown = 0.7f;
                }
                else
                {
                    limitStepSoundCooldown = limitStepSoundCooldownAgain;
                }
            }    
            else
            {
                // Runs only when on-screen input is zero; GetAxis yields -1 to 1, and 0 also
                // zeroes x velocity, so the hero stops when no key is held.
                float moveValueKeyboard = Input.GetAxis("Horizontal");
                if(mcBody.bodyType == RigidbodyType2D.Dynamic) mcBody.velocity = new Vector2(moveValueKeyboard*speedMove, mcBody.velocity.y);

                
                // Flips when isFaceRight is false with leftward input or true with rightward
                // input, so after a move isFaceRight is true exactly when the last input was
                // leftward, unless pushing blocked the flip.
                if(!isFaceRight&&moveValueKeyboard < 0) 
                {
                    FlipFace();
                }
                if(isFaceRight&&moveValueKeyboard > 0)
                {
                    FlipFace();
                }

            }    

            // Same rule for on-screen input; with sideMove 0 neither branch fires.
            if(isFaceRight&&sideMove>0) 
            {
                FlipFace();
            }
            if(!isFaceRight&&sideMove<0)
            {
                FlipFace();
            }
            //end

            //control jump
            if(!isCanX2Jumping)
            {
                // Single-jump heroes consume a jump request only on the ground; a request made in
                // the air is not cleared by this method and fires on the first grounded frame.
                if(GameController.Instance.isGround)
                {
                    if(GameController.Instance.isJumping)
                    {
                        SoundEffectManager.Instance.PlaySoundEffect(1,4,0.2f);
                        // Positive gravityScale means normal gravity, so the jump goes up;
                        // otherwise it goes down by the same speed.
                        if(mcBody.gravityScale > 0) 
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x,heightJump);
                            GameController.Instance.isJumping = false;
                            // The foot box resets numberJump to 0 on landing.
                            GameController.Instance.numberJump = 2;
                        }    
                        else
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x,-heightJump);
                            GameController.Instance.isJumping = false;
                            GameController.Instance.numberJump = 2;
                        }   
                    }    
                }
            }    
            else
            {
                // Double-jump heroes consume a request both grounded and airborne; this method
                // keeps no count of air jumps, so any limit comes from wherever isJumping is set.
                if(GameController.Instance.isGround)
                {
                    if(GameController.Instance.isJumping)
                    {
                        SoundEffectManager.Instance.PlaySoundEffect(1,4,0.2f);
                        if(mcBody.gravityScale > 0) 
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x, heightJump);
                            GameController.Instance.isJumping = false;
                        }    
                        else
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x,-heightJump);
                            GameController.Instance.isJumping = false;
                        }   
                    }          
                }          
                else
                {
                    if(GameController.Instance.isJumping)
                    {
                        SoundEffectManager.Instance.PlaySoundEffect(1,4,0.2f);
                        if(mcBody.gravityScale > 0) 
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x, heightJump);
                            GameController.Instance.isJumping = false;
                            if(GameController.Instance.numberJump == 2)
                            {
                                // The roll effect spawns 0.2 s later and only when numberJump is
                                // 2; game over cancels it by name.
                                Invoke("InsertFXRoll", 0.2f);
                            }    
                            
                        }    
                        else
                        {
                            mcBody.velocity = new Vector2(mcBody.velocity.x,-heightJump);
                            GameController.Instance.isJumping = false;
                            if(GameController.Instance.numberJump == 2)
                            {
                                Invoke("InsertFXRoll", 0.2f);
                            }   
                        }   
                    }    
                }
            }       
            //end
            //end
        } 
        //end
    }

    /// <summary>
    /// Does nothing while pushing, so isFaceRight and scale.x always change together and never
    /// drift apart.
    /// </summary>
    void FlipFace()
    {
        if(!GameController.Instance.isPushing)
        {
            isFaceRight = !isFaceRight;
            Vector3 scale = transform.localScale;
            // Negating x mirrors the hero and every child, including the spawned skin.
            scale.x *= -1;
            transform.localScale = scale;
        }
    }

    void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= GameMatchControl;
    }

    void GameMatchControl(GameMatchEventState.GAMEMATCH_STATE eventState)
    {
        switch(eventState)
        {
            case GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER:
                // GameMatchManager already holds the new active id here, so this branch runs on
                // the incoming hero: it becomes Dynamic, gets a y scale matching the current
                // gravity direction, and takes the outgoing hero's last published position.
                if(GameMatchManager.Instance.idCharacterTypeActive == idCharacterType)
                {
                    mcBody.bodyType = RigidbodyType2D.Dynamic;

                    if(!GameController.Instance.isGravityNegative)
                    {
                        transform.localScale = new Vector3(transform.localScale.x,defaultScale.y);
                    }    
                    else
                    {
                        transform.localScale = new Vector3(transform.localScale.x,defaultScale.y*-1f);
                    }    
                    
                    transform.position = GameMatchManager.Instance.mcLocal;
                    //character player
                    InsertCharacterPlayer();
                    // Matching facing through FlipFace keeps isFaceRight and scale consistent; if
                    // pushing is on, the flip is skipped and facing may differ from the outgoing
                    // hero.
                    if(isFaceRight && !GameMatchManager.Instance.mcFaceRight)
                    {
                        FlipFace();
                    }
                    if(!isFaceRight && GameMatchManager.Instance.mcFaceRight)
                    {
                        FlipFace();
                    }
                    // Restores speed that game over or a slowdown may have cleared, then spawns
                    // the arrival effect.
                    ReturnSpeed();
                    fxOfMC = FXManager.Instance.fxGroup[0].fxFile[2].fxCore;
                    InsertFXOfMC();
                }    
                else
                {
                    // Every other hero returns to its start position and is frozen.
                    transform.position = startLocal;
                    mcBody.bodyType = RigidbodyType2D.Static;
                }    
            break;

            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                if(GameMatchManager.Instance.idCharacterTypeActive == idCharacterType)
                {
                    mcBody.bodyType = RigidbodyType2D.Static;
                    StopSpeed();
                    // The win effect copies the hero's scale so it mirrors facing and gravity
                    // orientation.
                    GameObject fxCloseParty = Instantiate(FXManager.Instance.fxGroup[0].fxFile[6].fxCore, transform.position, transform.rotation);
                    fxCloseParty.transform.localScale = transform.localScale;
                }    
            break;

            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                // InsertCharacterRagdoll also checks the active id, so only the active hero leaves
                // a ragdoll, and only out of water.
                if(!GameController.Instance.isSwim) InsertCharacterRagdoll();
                if(GameMatchManager.Instance.idCharacterTypeActive == idCharacterType)
                {
                    // Stops a roll effect still pending from a double jump.
                    CancelInvoke("InsertFXRoll");
                    StopSpeed();
                }    
                if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
                {
                    // A shared sound plays first, then one chosen per hero tuning.
                    SoundEffectManager.Instance.PlaySoundEffect(1,8,0.1f);
                    switch(mcGravity)
                    {
                        case MC_GRAVITY.PALADIN_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,9,0.2f);
                        break;

                        case MC_GRAVITY.PIREST_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,10,0.2f);
                        break;

                        case MC_GRAVITY.ROUGER_GRAVITY:
                        SoundEffectManager.Instance.PlaySoundEffect(1,11,0.2f);
                        break;
                    }
                }
            break;

            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                // Runs for every hero: detaches, restores the default y scale for normal gravity
                // and spawns the skin, which InsertCharacterPlayer limits to the active hero.
                transform.parent = null;
                transform.localScale = new Vector3(transform.localScale.x,defaultScale.y);
                SoundEffectManager.Instance.PlaySoundEffect(1,7, 0.2f);
                //character player
                InsertCharacterPlayer();
                // The active hero moves to rebornLocal, and 0.1 s later MoveToCheckPoint adds the
                // effect and restores speed.
                if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
                {
                    transform.position = GameMatchManager.Instance.rebornLocal;
                    Invoke("MoveToCheckPoint", 0.1f);
                }    
            break;

            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                // OnDestroy then unsubscribes this handler.
                Destroy(this.gameObject);
            break;
        }    
    }

    void MoveToCheckPoint()
    {
        // Spawns at the position already set by reborn and restores the speed zeroed on game over.
        fxOfMC = FXManager.Instance.fxGroup[0].fxFile[4].fxCore;
        InsertFXOfMC();
        ReturnSpeed();
    }

    // control mc speed move 
    public void AutoReturnSpeedMove()
    {
        // For example, after DecreaseSpeedMove sets speed to 1, the saved value returns one second
        // later; each call starts its own timer.
        StartCoroutine(SpeedMoveComeBack());
    }

    IEnumerator SpeedMoveComeBack()
    {
        yield return new WaitForSeconds(1f);
        ReturnSpeed();
    }

    public void ReturnSpeed()
    {
        speedMove = speedMoveReset;
    }
    public void DecreaseSpeedMove()
    {
        // An absolute value of 1, not a fraction of the normal speed.
        speedMove = 1f;
    }
    public void StopSpeed()
    {
        speedMove = 0f;
    }

    //control mc effect
    void InsertFXOfMC()
    {
        // Under inverted gravity the effect is turned 180 degrees about z to match the upside-down
        // hero.
        if(!GameController.Instance.isGravityNegative)
        {
            Instantiate(fxOfMC, transform.position, Quaternion.Euler(0f,0f,0f));
        }    
        else
        {
            Instantiate(fxOfMC, transform.position, Quaternion.Euler(0f,0f,180f));
        }    
    }

    void InsertFXRoll()
    {
        // Parented to this transform so it follows and mirrors the hero.
        Instantiate(FXManager.Instance.fxGroup[0].fxFile[5].fxCore, this.transform);
    }

    //control mc character active
    void InsertCharacterPlayer()
    {
        if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
        {
            // Looks up this hero type's equipped skin index in characterPref, then instantiates
            // that skeletonPlayer prefab as a child; non-active heroes get none.
            Instantiate(CharacterBaseManager.Instance.characterCore[idCharacterType].characters[CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted].skeletonPlayer, transform);
        }     
    }

    void InsertCharacterRagdoll()
    {
        if(idCharacterType == GameMatchManager.Instance.idCharacterTypeActive)
        {
            // Spawned at the hero's pose without a parent, so it exists independently of this
            // object.
            Instantiate(CharacterBaseManager.Instance.characterCore[idCharacterType].characters[CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted].skeletonRagdoll,transform.position,transform.rotation);
        }   
    }

    //scale gravity 
    public void SwapGravity()
    {
        StartCoroutine(SwapScale());
    }
    IEnumerator SwapScale()
    {
        // Each call flips y once after one second; two calls close together flip twice and restore
        // the original orientation.
        yield return new WaitForSeconds(1f);
        Vector3 scale = transform.localScale;
        scale.y *= -1;
        transform.localScale = scale;
    }
}
