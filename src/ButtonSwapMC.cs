/*
 * Runs a character-swap button with a cooldown. PressDown makes idMC the active character,
 * restarts the cooldown and disables the button until the cooldown has refilled. On each playing
 * frame, OnPlaying shows the cooldown as the avatar fill and decides whether the blocker and the
 * button are on, based on touch input, the cooldown and whether idMC is already active. Match
 * events reset the cooldown on a new level or a reborn, and block the button on a win or a game
 * over. The button appears only when levelSelected is 3 or higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSwapMC : SpecialComponentBase
{
    Button thisButton;
    /// <summary>
    /// Seconds counted since the last swap, up to timeSwapCooldown; a value equal to
    /// timeSwapCooldown means the swap is ready.
    /// </summary>
    float iconFillValue;

    public float timeSwapCooldown;
    public int idMC;
    public Image iconAvatar;

    public Sprite iconDefault;
    public Sprite iconUsing;
    public Image backgroundAvatar;
    public GameObject buttonSwapBlocker;

    protected override void OnInit()
    {
        thisButton = this.gameObject.GetComponent<Button>();
        // Starts full, so the first swap is available at once.
        iconFillValue = timeSwapCooldown;
        DisplayButton();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += DisplayWithNewLevel;
    }
    private void DisplayWithNewLevel(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMENEWLEVEL ||
            eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            DisplayButton();
            iconFillValue = timeSwapCooldown;
            buttonSwapBlocker.SetActive(false);
        }

        if (eventparam== GameMatchEventState.GAMEMATCH_STATE.GAMEWIN || 
            eventparam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER)
        {
            buttonSwapBlocker.SetActive(true);
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= DisplayWithNewLevel;
    }
    protected override void OnPlaying()
    {
        iconAvatar.SetNativeSize();
        if (idMC == GameMatchManager.Instance.idCharacterTypeActive)
        {
            iconAvatar.sprite = iconUsing;
        }
        else
        {
            iconAvatar.sprite = iconDefault;
        }
        // Fill ratio: with timeSwapCooldown 4 and 1 second since a swap, the fill is 0.25.
        iconAvatar.fillAmount = iconFillValue / timeSwapCooldown;
        // The blocker stays on while touching, while cooling down, or while this character is
        // already active; only an idle, ready, non-active button is unblocked.
        if (GameController.Instance.isTouching)
        {
            buttonSwapBlocker.SetActive(true);
        }
        else if (iconFillValue < timeSwapCooldown)
        {
            buttonSwapBlocker.SetActive(true);
        }
        else
        {
            if (idMC != GameMatchManager.Instance.idCharacterTypeActive)
            {
                buttonSwapBlocker.SetActive(false);
                iconAvatar.sprite = iconDefault;
            }
            else
            {
                buttonSwapBlocker.SetActive(true);
                iconAvatar.sprite = iconUsing;
            }
        }
        // Advances the cooldown and keeps the button disabled until it is full; once full, the
        // button is clickable only for a character that is not active.
        if (iconFillValue < timeSwapCooldown)
        {
            iconFillValue += Time.deltaTime;
            thisButton.interactable = false;
        }
        else
        {
            if (idMC != GameMatchManager.Instance.idCharacterTypeActive)
            {
                thisButton.interactable = true;
            }
            else
            {
                thisButton.interactable = false;
            }
        }
    }

    public void PressDown()
    {
        //Effect
        SoundEffectManager.Instance.PlaySoundEffect(1, 6, 0.5f);
        thisButton.interactable = false;
        iconAvatar.sprite = iconUsing;
        GameMatchManager.Instance.idCharacterTypeActive = idMC;
        GameMatchStateControl.SwapMC();
        GameController.Instance.idBtnSkill = idMC;
        // Resets the cooldown so the fill restarts from zero.
        iconFillValue = 0;
        //check swap tutorial
        if(PlayerBaseManager.Instance.playerInfo.levelSelected == 3)
        {
            // Level index 3 hosts the swap tutorial, so the first swap there closes it.
            HudInGame.Instance.SwapTutorialDone();
        }
    }

    public void DisplayButton()
    {
        // Below level 3 the button and its blocker are both hidden. Otherwise the button shows,
        // and it is interactable only when there is no touch and idMC is not the active character.
        if (PlayerBaseManager.Instance.playerInfo.levelSelected < 3)
        {
            this.gameObject.SetActive(false);
            buttonSwapBlocker.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
            if (!GameController.Instance.isTouching)
            {
                if (idMC != GameMatchManager.Instance.idCharacterTypeActive)
                {
                    thisButton.interactable = true;
                }
                else
                {
                    thisButton.interactable = false;
                }
            }
            else
            {
                thisButton.interactable = false;
            }

        }
    }
}
