/*
 * Plays short effects through one AudioSource from a table of sound groups, addressed by group
 * index and clip index, and only when the stored effect setting is on.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
    public AudioSource fxAudio;

    private static SoundEffectManager mInstance;
    public static SoundEffectManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<SoundEffectManager>();
            }
            return mInstance;
        }
    }

    public SoundGroupInFo[] soundGroup;

    public void PlaySoundEffect(int groupsound, int clipsound, float volumesound)
    {
        if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
        {
            // These checks skip only empty arrays and a missing clip; groupsound and clipsound
            // must be valid indices.
            if (soundGroup.Length > 0 && soundGroup[groupsound].SoundFileFile.Length > 0)
            {
                if (soundGroup[groupsound].SoundFileFile[clipsound].soundClip != null)
                {
                    fxAudio.PlayOneShot(soundGroup[groupsound].SoundFileFile[clipsound].soundClip, volumesound);
                }
            }
        }
        
    }
    public void OffMute()
    {
        fxAudio.mute = false;
    }
    public void OnMute()
    {
        // Muting stops output from the source regardless of the stored flag checked in
        // PlaySoundEffect.
        fxAudio.mute = true;
    }
}
