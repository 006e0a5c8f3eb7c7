/*
 * Copies the player character's state from GameController into animator flags whenever OnPlaying
 * runs. SWIM, GROUND and MOVE are set for every type, followed by extras per type. PALADIN gets
 * HANG, CLING and a choice between PUSH and PULL while pushing. PIREST plays a brief X2JUMP roll
 * once per airborne multi-jump, and ROUGER adds nothing.
 */
using System.Collections;
using UnityEngine;

public class MCAnimator : SpecialComponentBase
{
    private Animator animControler;
    /// <summary>
    /// Horizontal movement read from GameController.sideMove; only whether it is zero and its sign
    /// are used.
    /// </summary>
    private float side;
    public MC_TYPE specialSkill;
    /// <summary>
    /// Makes the X2JUMP roll start once per air phase; it is cleared on landing or when numberJump
    /// drops to 1 or below.
    /// </summary>
    private bool isRoll;

    public enum MC_TYPE
    {
        PALADIN, PIREST, ROUGER
    }
    protected override void OnInit()
    {
        animControler = GetComponent<Animator>();
    }
    protected override void OnPlaying()
    {
        animControler.SetBool("SWIM",GameController.Instance.isSwim);
        animControler.SetBool("GROUND",GameController.Instance.isGround);
        side = GameController.Instance.sideMove;
        // MOVE is set only when grounded with nonzero side, so moving in the air never shows the
        // move animation.
        if (GameController.Instance.isGround)
        {
            if (side != 0)
            {
                animControler.SetBool("MOVE",true);
            }
            else
            {
                animControler.SetBool("MOVE",false);
            }
        }
        else
        {
            animControler.SetBool("MOVE",false);
        }
        
        switch (specialSkill)
        {
            case MC_TYPE.PALADIN:
                // HANG follows isPushing only while isHang holds; otherwise it is forced off.
                if (GameController.Instance.isHang)
                {
                    animControler.SetBool("HANG",GameController.Instance.isPushing);
                }
                else
                {
                    animControler.SetBool("HANG",false);
                }
                animControler.SetBool("CLING",GameController.Instance.isCling);
                if (GameController.Instance.isPushing)
                {
                    if (side == 0)
                    {
                        animControler.SetBool("PUSH",false);
                        animControler.SetBool("PULL",false);
                    }
                    else
                    {
                        // Moving the way the MC faces selects PULL and moving against it selects
                        // PUSH: side below 0 while facing left gives PULL, and while facing right
                        // gives PUSH.
                        if (side<0)
                        {
                            if (!GameMatchManager.Instance.mcFaceRight)
                            {
                                animControler.SetBool("PULL",true);
                                animControler.SetBool("PUSH",false);
                            }
                            else
                            {
                                animControler.SetBool("PUSH",true);
                                animControler.SetBool("PULL",false);
                            }
                        }
                        if (side>0)
                        {
                            if (GameMatchManager.Instance.mcFaceRight)
                            {
                                animControler.SetBool("PULL",true);
                                animControler.SetBool("PUSH",false);
                            }
                            else
                            {
                                animControler.SetBool("PUSH",true);
                                animControler.SetBool("PULL",false);
                            }
                        }
                    }
                }
                else
                {
                    animControler.SetBool("PUSH",false);
                    animControler.SetBool("PULL",false);
                }
                break;
            case MC_TYPE.PIREST:
                if (GameController.Instance.isGround)
                {
                    animControler.SetBool("X2JUMP",false); isRoll = false;
                }
                else
                {
                    // A numberJump above 1 means a jump beyond the first. EndX2Jump clears X2JUMP
                    // 0.1 seconds later, while isRoll stays set so the roll does not restart in
                    // the same air phase.
                    if (GameController.Instance.numberJump >1)
                    {
                        if (!isRoll)
                        {
                            isRoll = true;
                            animControler.SetBool("X2JUMP",true);
                            StartCoroutine(EndX2Jump());
                        }
                    }
                    else
                    {
                        // Dropping back to one jump in the air resets the roll, so a later extra
                        // jump can play it again.
                        if (isRoll)
                        {
                            isRoll = false;
                            animControler.SetBool("X2JUMP",false);
                        }
                    }
                }
                break;
            case MC_TYPE.ROUGER:
                break;
            default:
                break;
        }
    }
    IEnumerator EndX2Jump()
    {
        yield return new WaitForSeconds(.1f);
        animControler.SetBool("X2JUMP",false);
    }
}
