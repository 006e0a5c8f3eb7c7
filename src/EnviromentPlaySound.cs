/*
 * Plays one clip from SoundEffectManager, picked by idAudioGroup and idAudioClip, either on a
 * repeating timer or on contact. With isPlayWithCollision off, OnPlaying replays it on a timer;
 * with it on, each collision or trigger entry by an object tagged colliderTag plays it. Either way
 * a play needs the player's effect-sound setting on, and the source is muted whenever the x
 * distance to the camera is audioRange or more.
 */
using UnityEngine;

public class EnviromentPlaySound : SpecialComponentBase
{
    private float timePlayCounter;
    private int timePlay;
    public bool isPlayWithCollision;
    public int idAudioGroup;
    public int idAudioClip;
    public float volumeClip;
    public float timePlayAgain;
    public float audioRange;
    public AudioSource audioSource;
    public string colliderTag;
    protected override void OnInit()
    {
        if(isPlayWithCollision == false)
        {
            colliderTag = "Untagged";
        }
    }
    protected override void OnPlaying()
    {
        // The x gap either side of the camera.
        float distanceToPlayer = Mathf.Abs(transform.position.x - CameraFollow.Instance.transform.position.x);
        // The counter resets to 0 on the frame that plays, so with timePlayAgain 2 the clip plays
        // about every 2 seconds plus one frame.
        if(!isPlayWithCollision)
        {
            if(timePlayCounter < timePlayAgain)
            {
                timePlayCounter += Time.deltaTime;
            }
            else
            {
                timePlayCounter = 0f;
                PlayAudioClip();
            }
        }
        // Muting is set every frame in both modes, so a clip already playing falls silent as soon
        // as the camera moves out of range.
        if(distanceToPlayer < audioRange)
        {
            audioSource.mute = false;
        }
        else
        {
            audioSource.mute = true;
        }
    }
    private void PlayAudioClip()
    {
        if (audioSource != null)
        {
            if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
            {
                audioSource.PlayOneShot(SoundEffectManager.Instance.soundGroup[idAudioGroup].SoundFileFile[idAudioClip].soundClip, volumeClip);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (isPlayWithCollision)
        {
            if (other.gameObject.CompareTag(colliderTag))
            {
                if(PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
                {
                    if (audioSource != null)
                    {
                        audioSource.PlayOneShot(SoundEffectManager.Instance.soundGroup[idAudioGroup].SoundFileFile[idAudioClip].soundClip, volumeClip);
                    }
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (isPlayWithCollision)
        {
            if (other.gameObject.CompareTag(colliderTag))
            {
                if (PlayerBaseManager.Instance.playerInfo.isOnEffectSound)
                {
                    if (audioSource != null)
                    {
                        audioSource.PlayOneShot(SoundEffectManager.Instance.soundGroup[idAudioGroup].SoundFileFile[idAudioClip].soundClip, volumeClip);
                    }
                }
            }
        }
    }
}
