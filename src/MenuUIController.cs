/*
 * Button handlers that show or hide a UI object and play a click sound; the WithScaleTime pair
 * also pauses the game by setting Time.timeScale to 0 on show and back to 1 on close.
 */
using UnityEngine;

public class MenuUIController : MonoBehaviour
{

    public void ShowUINonScaleTime(GameObject objectUI)
    {
        // A null object does nothing, not even play the sound.
        if (objectUI != null)
        {
            objectUI.SetActive(true);
            PlayClickSound();
        }
    }
    public void CloseUINonScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {
            objectUI.SetActive(false);
            PlayClickSound();
        }
    }
    public void ShowUIWithScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {
            objectUI.SetActive(true);
            // With timeScale at 0, Time.deltaTime is 0, so deltaTime-driven cooldowns and timers
            // stop while this UI is open.
            Time.timeScale = 0f;
            PlayClickSound();
        }
    }
    public void CloseUIWithScaleTime(GameObject objectUI)
    {
        if (objectUI != null)
        {
            objectUI.SetActive(false);
            Time.timeScale = 1f;
            PlayClickSound();
        }
    }

    private void PlayClickSound()
    {
        SoundEffectManager.Instance.PlaySoundEffect(SingletonSoundEffect.ButtonEvent, 0, 0.5f);
    }
}
