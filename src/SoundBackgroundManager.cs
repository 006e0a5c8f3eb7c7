/*
 * Replays one background clip every timePlayAgain seconds while background sound is on, picking
 * the clip by scenePlay. In the game scene it uses the soundStage entry for the selected stage.
 * OnMute and OffMute set the mute flag on the AudioSource, while the countdown itself runs only
 * when the stored setting is on.
 */
using UnityEngine;

public class SoundBackgroundManager : SpecialComponentBase
{
    public enum SOUNDBACKGROUND_LOCAL
    {
        INTRO_SCENE, SELECTLEVEL_SCENE, GAME_SCENE
    }
    /// <summary>
    /// Starts at 0, so the first clip plays on the first playing frame.
    /// </summary>
    float timePlayCooldown;
    public float timePlayAgain;
    public SOUNDBACKGROUND_LOCAL scenePlay;
    public AudioSource audioSource;
    public AudioClip introSceneSound;
    public AudioClip selectLevelSceneSound;
    public SoundStageBackground[] soundStage;
    public GameObject popupOption;
    private static SoundBackgroundManager mInstance;
    public static SoundBackgroundManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<SoundBackgroundManager>();
            }
            return mInstance;
        }
    }
    protected override void OnInit()
    {
        if (popupOption != null)
            popupOption.SetActive(false);
    }
    protected override void OnPlaying()
    {
        if (PlayerBaseManager.Instance.playerInfo.isOnBackgroundSound)
        {
            if (timePlayCooldown > 0)
            {
                // For example, timePlayAgain 60 starts a new PlayOneShot about every 60 s, and
                // earlier shots are not stopped.
                timePlayCooldown -= Time.deltaTime;
            }
            else
            {
                switch (scenePlay)
                {
                    case SOUNDBACKGROUND_LOCAL.INTRO_SCENE:
                        audioSource.PlayOneShot(introSceneSound, 0.3f);
                        break;
                    case SOUNDBACKGROUND_LOCAL.SELECTLEVEL_SCENE:
                        audioSource.PlayOneShot(selectLevelSceneSound, 0.4f);
                        break;
                    case SOUNDBACKGROUND_LOCAL.GAME_SCENE:
                        // stageSelected must be a valid index into soundStage.
                        audioSource.PlayOneShot(soundStage[PlayerBaseManager.Instance.playerInfo.stageSelected].soundClip, 0.1f);
                        break;
                }
                timePlayCooldown = timePlayAgain;
            }
        }
    }
    public void OnMute()
    {
        audioSource.mute = true;
    }
    public void OffMute()
    {
        audioSource.mute = false;
    }
}
