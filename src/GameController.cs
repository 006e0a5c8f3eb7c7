/*
 * Holds the player's movement and skill state, which UI buttons write and other components read,
 * and drives the skill-button panel. OnInit hides the control blocker and subscribes SwapControl
 * to match-state events; OnDestroy removes that subscription. OnPlaying shows only the button
 * whose index equals the active character type and counts both skill cooldowns down to zero. It
 * then sets the cooldown fill, the blocker and the button interactability for that one skill. The
 * button handlers raise MC_STATE events, limit jumps to two unless the player is clinging, and
 * report tutorial progress based on the selected level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : SpecialComponentBase {
    #region Player Set
    /// <summary>
    /// Horizontal input, written by Moving and by the joystick as -1, 0 or 1. Every match event
    /// except SWAPCHARACTER resets it to 0.
    /// </summary>
    public float sideMove;
    public bool isJumping;
    /// <summary>
    /// Counts jumps since the last reset. Jumping allows 0 → 1 → 2 and then refuses more unless the
    /// player is clinging. Within this file it is reset only on GAMEOVER and GAMEWIN.
    /// </summary>
    public int numberJump;
    public bool isGround;
    public bool isPushing;
    public bool isTouching;
    public bool isHang;
    public bool isCling;
    public bool isSwim;
    public bool isGravityNegative;

    //skill factor
    private float timeTinyCooldownMax;
    private float timeInvisibleCooldownMax;
    public float timeTinyCooldown;
    public float timeInvisibleCooldown;
    #endregion

    //specialized skill set
    public int idBtnSkill; //0 = pushing, 1 = invisible, 2 = tiny resize
    public GameObject[] btnSkills;
    public Image imgSkillCooldown;
    public GameObject skillBlocker; //Button Pushing / Invisible and Tiny Resize use
    public GameObject controlBlocker;

    //singleton
    private static GameController mInstance = null;
    public static GameController Instance {
        get {
            // if instance is null try finding it
            if (mInstance == null) {
                mInstance = GameObject.FindObjectOfType<GameController>();
            }
            return mInstance;
        }
    }

    protected override void OnInit() {
        controlBlocker.SetActive(false);
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += SwapControl;
    }
    protected override void OnPlaying() {
        // This is re-read on every call, so the visible button follows character swaps made
        // through GameMatchManager.
        idBtnSkill = GameMatchManager.Instance.idCharacterTypeActive;
        //active button main character use
        if (btnSkills.Length < 0 || btnSkills == null) {
            return;
        } else {
            // Example: with idBtnSkill 1 and three buttons, index 1 is activated and 0 and 2 are
            // deactivated. An id outside the array hides all of them.
            for (int i = 0; i < btnSkills.Length; i++) {
                if (i == idBtnSkill) {
                    btnSkills[i].SetActive(true);
                }
                else {
                    btnSkills[i].SetActive(false);
                }
            }
        }

        //cooldown factor
        if (timeTinyCooldown > 0f) {
            // Subtracting frame time counts down in seconds when OnPlaying runs once per frame. A
            // value that drops below zero is snapped to 0 by the else branch on the next call.
            timeTinyCooldown = timeTinyCooldown - Time.deltaTime;
        } else {
            timeTinyCooldown = 0f;
        }
        if (timeInvisibleCooldown > 0f) {
            timeInvisibleCooldown = timeInvisibleCooldown - Time.deltaTime;
        } else {
            timeInvisibleCooldown = 0f;
        }

        //btn cooldown factor
        switch (idBtnSkill) {
            case 0:
                imgSkillCooldown.fillAmount = 0f;
                // Push has no timer. It is usable only while isHang is true, and leaving that
                // state also clears isPushing, so an active push ends.
                if (isHang) {
                    skillBlocker.SetActive(false);
                    btnSkills[0].GetComponent<Button>().interactable = true;
                } else {
                    isPushing = false;
                    btnSkills[0].GetComponent<Button>().interactable = false;
                    skillBlocker.SetActive(true);
                }
                break;

            case 1:
                if (timeInvisibleCooldown > 0f) {
                    // The fill is remaining time over starting time: 3 s left of 6 gives 0.5. Once
                    // the time reaches 0, the fill clears and the button unlocks.
                    imgSkillCooldown.fillAmount = timeInvisibleCooldown / timeInvisibleCooldownMax;
                    skillBlocker.SetActive(true);
                    btnSkills[1].GetComponent<Button>().interactable = false;
                } else {
                    imgSkillCooldown.fillAmount = 0f;
                    skillBlocker.SetActive(false);
                    btnSkills[1].GetComponent<Button>().interactable = true;
                }
                break;

            case 2:
                if (timeTinyCooldown > 0f) {
                    imgSkillCooldown.fillAmount = timeTinyCooldown / timeTinyCooldownMax;
                    skillBlocker.SetActive(true);
                    btnSkills[2].GetComponent<Button>().interactable = false;
                } else {
                    imgSkillCooldown.fillAmount = 0f;
                    // After its cooldown ends, tiny resize still stays blocked while isTouching is
                    // true.
                    if (isTouching) {
                        skillBlocker.SetActive(true);
                        btnSkills[2].GetComponent<Button>().interactable = false;
                    } else {
                        skillBlocker.SetActive(false);
                        btnSkills[2].GetComponent<Button>().interactable = true;
                    }
                }
                break;
        }
    }
    #region Moving Jumping
    public void Moving(int sideParam) {
        sideMove = sideParam;
    }
    public void Jumping() {
        // Clinging allows a jump without checking or using up the jump counter.
        if (isCling) {
            isJumping = true;
        } else {
            if (numberJump < 2) {
                numberJump++;
                isJumping = true;
            }
        }
        //tutorial part
        if(PlayerBaseManager.Instance.playerInfo.levelSelected == 0) {
            HudInGame.Instance.JumpTutorialDone();
        }
    }
    #endregion

    #region specialized Function

    public void SwapTinyType() { //btnSkills.Index = 2
        // The TINY_SIZE event is raised first. The current timeTinyCooldown is then recorded as
        // the fill divisor; this method does not set the cooldown value itself.
        GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.TINY_SIZE);
        /*cooldown part*/
        timeTinyCooldownMax = timeTinyCooldown;

        /*Tutorial part*/
        if(PlayerBaseManager.Instance.playerInfo.levelSelected == 1) {
            HudInGame.Instance.TinyTutorialDone();
        }
    }

    public void Invisible() { // btnSKills.Index = 1
        GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.INVISIBLE);
        /*cooldown part*/
        timeInvisibleCooldownMax = timeInvisibleCooldown;

        /*tutorial part*/
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 2) {
            HudInGame.Instance.InviTutorialDone();
        }
    }

    /// <summary>
    /// A true value lasts only while isHang holds, because OnPlaying clears isPushing otherwise.
    /// </summary>
    public void Pushing(bool pushParam) { // btnSkills.Index = 0
        isPushing = pushParam;

        /*tutorial part*/
        if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0) {
            HudInGame.Instance.PushTutorialDone();
            GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.ENDPUSH_TUTORIAL);
        }
    }

    /// <summary>
    /// Runs the same show-one-hide-the-rest loop as OnPlaying. It is called on SWAPCHARACTER so the
    /// panel changes as soon as the swap event fires.
    /// </summary>
    public void ActiveBtnSkill() {
        //active button main character use
        if (btnSkills.Length < 0 || btnSkills == null) {
            return;
        } else {
            for (int i = 0; i < btnSkills.Length; i++) {
                if (i == idBtnSkill) {
                    btnSkills[i].SetActive(true);
                }
                else {
                    btnSkills[i].SetActive(false);
                }
            }
        }
    }
    #endregion

    #region pipeLine Function
    /// <summary>
    /// GAMEOVER and GAMEWIN lock input and zero the movement and jump state. REBORNCHARACTER and
    /// GAMENEWLEVEL unlock input and clear cooldowns and state flags; only the reborn case also
    /// clears isCling. SWAPCHARACTER leaves input enabled but drops push and cling.
    /// </summary>
    void SwapControl(GameMatchEventState.GAMEMATCH_STATE eventParam) {
        switch (eventParam) {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                controlBlocker.SetActive(true);
                numberJump = 0;
                isJumping = false;
                sideMove = 0f;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMEWIN:
                controlBlocker.SetActive(true);
                numberJump = 0;
                isJumping = false;
                sideMove = 0f;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER:
                isPushing = false;
                isCling = false;
                ActiveBtnSkill();
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                controlBlocker.SetActive(false);
                sideMove = 0f;
                timeTinyCooldown = 0f;
                timeInvisibleCooldown = 0f;
                isPushing = false;
                isHang = false;
                isSwim = false;
                isCling = false;
                isGravityNegative = false;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL:
                controlBlocker.SetActive(false);
                sideMove = 0f;
                timeTinyCooldown = 0f;
                timeInvisibleCooldown = 0f;
                isPushing = false;
                isHang = false;
                isSwim = false;
                isGravityNegative = false;
                break;
        }
    }

    void OnDestroy() {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= SwapControl;
    }
    #endregion

    /// <summary>
    /// Waits two seconds, then lowers the counter by one, once per started coroutine.
    /// </summary>
    IEnumerator DecreaseTinyCooldown() {
        yield return new WaitForSeconds(2f);
        timeTinyCooldown--;
    }
    IEnumerator DecreaseInvisibleCooldown() {
        yield return new WaitForSeconds(2f);
        timeInvisibleCooldown--;
    }
    void UnActiveControlBlock() {
        controlBlocker.SetActive(false);
    }
}
