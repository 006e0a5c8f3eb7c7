/*
 * Plays a flame animation and sound on a repeating cycle. The cooldown counts down with the flame
 * off. At zero a burst starts, and OnStopDamages refills the cooldown after 1.3 seconds. The sound
 * plays at 0.1 volume when the tower is within audioRange of the camera on x and effect sounds are
 * on; otherwise it plays at zero volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerGuard : SpecialComponentBase
{
    public Animator animationController;
    private float timeShootCooldownAgain;
    public float timeShootCooldown;
    public AudioSource audioSource;
    public float audioRange;
    private bool isFlaming;

    protected override void OnInit()
    {
        // Saved so the coroutine can restore the inspector value.
        timeShootCooldownAgain = timeShootCooldown;

    }

    protected override void OnPlaying()
    {
        // The x distance either side of the camera.
        var closedRange = Mathf.Abs(transform.position.x - CameraFollow.Instance.transform.position.x);
        // Example: a cooldown of 2 gives two seconds with the flame off, then 1.3 seconds of
        // flame, repeating.
        if (timeShootCooldown > 0)
        {
            timeShootCooldown -= Time.deltaTime;
            animationController.SetBool("FLAME", false);
        } else
        {
            // The burst's coroutine and sound start once; its 1.3 second delay restores the
            // cooldown, which sets the burst length.
            if (isFlaming) return;
            isFlaming = true;
            StartCoroutine(OnStopDamages());
            animationController.SetBool("FLAME", true);
            if (closedRange < audioRange)
            {
                // The effect-sound setting is checked only inside audioRange.
                if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
                {
                    audioSource.PlayOneShot(SoundEffectManager.Instance.soundGroup[2].SoundFileFile[7].soundClip, 0.1f);
                }

            }
            else
            {
                audioSource.PlayOneShot(SoundEffectManager.Instance.soundGroup[2].SoundFileFile[7].soundClip, 0f);
            }
        }

    }
    IEnumerator OnStopDamages()
    {
        yield return new WaitForSeconds(1.3f);
        timeShootCooldown = timeShootCooldownAgain;
        isFlaming = false;
    }
}
