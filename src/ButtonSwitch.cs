/*
 * Sound on/off toggle for either background music or effects, chosen by typeSelected. Start
 * applies the saved PlayerBaseManager flag to the icon and to the mute state of the matching sound
 * manager. OnSwitch flips the flag, applies it the same way and saves the player data.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonSwitch : MonoBehaviour
{
    public enum TYPE_BUTTON
    {
        BACKGROUND_MUSIC, EFFECT_SOUND
    }
    bool isSwitchOn;
    public TYPE_BUTTON typeSelected;
    public Sprite iconSwitchOn;
    public Sprite iconSwitchOff;
    public Image iconButton;

    /// <summary>
    /// Runs once to match the icon and mute state to the stored flag without changing the flag; a
    /// true flag shows iconSwitchOn and unmutes.
    /// </summary>
    void Start()
    {
        switch (typeSelected)
        {
            case TYPE_BUTTON.BACKGROUND_MUSIC:
                if (PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound)
                {
                    iconButton.sprite = iconSwitchOn;
                    // SetNativeSize resizes the image to the pixel size of the sprite just
                    // assigned.
                    iconButton.SetNativeSize();
                    SoundBackgroundManager.Instance.OffMute();
                }
                else
                {
                    iconButton.sprite = iconSwitchOff;
                    iconButton.SetNativeSize();
                    SoundBackgroundManager.Instance.OnMute();
                }
                break;
            case TYPE_BUTTON.EFFECT_SOUND:
                if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
                {
                    iconButton.sprite = iconSwitchOn;
                    iconButton.SetNativeSize();
                    SoundEffectManager.Instance.OffMute();
                }
                else
                {
                    iconButton.sprite = iconSwitchOff;
                    iconButton.SetNativeSize();
                    SoundEffectManager.Instance.OnMute();
                }
                break;
        }
    }

    public void OnSwitch()
    {
        switch (typeSelected)
        {
            case TYPE_BUTTON.BACKGROUND_MUSIC:
                // Flips the stored flag first, and the branch below then shows the new state; for
                // example, true becomes false, which sets iconSwitchOff and mutes the background
                // source.
                PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound = !PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound;
                if (PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound)
                {
                    iconButton.sprite = iconSwitchOn;
                    iconButton.SetNativeSize();
                    SoundBackgroundManager.Instance.OffMute();
                }
                else
                {
                    iconButton.sprite = iconSwitchOff;
                    iconButton.SetNativeSize();
                    SoundBackgroundManager.Instance.OnMute();
                }
                break;
            case TYPE_BUTTON.EFFECT_SOUND:
                // Same flip for effect sound; muting here silences the source of
                // SoundEffectManager, whose PlaySoundEffect also checks this flag.
                PlayerBaseManager.Instance.playerInfo.isOnEffectSound = !PlayerBaseManager.Instance.playerInfo.isOnEffectSound;
                if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
                {
                    iconButton.sprite = iconSwitchOn;
                    iconButton.SetNativeSize();
                    SoundEffectManager.Instance.OffMute();
                }
                else
                {
                    iconButton.sprite = iconSwitchOff;
                    iconButton.SetNativeSize();
                    SoundEffectManager.Instance.OnMute();
                }
                break;
        }
        // Saves the changed flag so that the next Start restores it.
        PlayerBaseManager.Instance.SaveData();
    }
}
