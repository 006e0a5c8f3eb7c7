/*
 * Shrinks the character on the TINY_SIZE event and grows it back later. OnScaleToTinySize
 * multiplies the scale by sizeTiny and starts a timer. Each frame, OnPlaying probes a small circle
 * at headChecker against groundLayer and shares the result with GameController; once
 * timeReturnSize has passed, it divides the scale back only when nothing is overhead and the y
 * scale is below 1. Swapping or rebirth also undo one shrink under the same checks, and each timed
 * or event shrink and grow spawns an effect and sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MCTiny : SpecialComponentBase
{
    //Local variable
    private MCCapacity parentConstructor;
    private bool isTouchCave;
    private float checkRadius;
    private bool isReturn;
    private bool isTinySize;
    private float timeTinyDuration;
    //Public variable
    public float timeReturnSize;
    public float sizeTiny;
    public Transform headChecker;
    public LayerMask groundLayer;
    protected override void OnInit()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += OnScaleToTinySize;
        checkRadius = 0.1f;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ClearTiny;
        parentConstructor = gameObject.GetComponentInParent<MCCapacity>();
    }
    protected override void OnPlaying()
    {
        // A hit here counts as a ceiling, which keeps the character small past its timer until the
        // space clears.
        isTouchCave = Physics2D.OverlapCircle(headChecker.transform.position, checkRadius, groundLayer);
        GameController.Instance.isTouching = isTouchCave;
        if (isTinySize)
        {
            if (timeTinyDuration < timeReturnSize)
            {
                timeTinyDuration += Time.deltaTime;
            }
            else
            {
                // Division undoes only a single multiply, so after two shrinks with 0.5 the scale
                // goes from 0.25 back to 0.5, and since isTinySize is cleared it stays at 0.5.
                Vector3 tinyScale = transform.localScale;
                if (isTouchCave == false && tinyScale.y < 1f)
                {
                    tinyScale /= sizeTiny;
                    transform.localScale = tinyScale;
                    isTinySize = false;
                    InsertFXTiny();
                }
            }
        }
    }
    //Shrink character
    private void OnScaleToTinySize(MCEventState.MC_STATE eventParam)
    {
        if (eventParam == MCEventState.MC_STATE.TINY_SIZE)
        {
            Vector3 tinyScale = transform.localScale;
            // Each TINY_SIZE event multiplies again, so two events in a row with 0.5 leave a scale of
            // 0.25.
            tinyScale *= sizeTiny;
            transform.localScale = tinyScale;
            // The duration is passed to GameController, and rebirth sets it back to 0 there.
            GameController.Instance.timeTinyCooldown = timeReturnSize;
            timeTinyDuration = 0f;
            isTinySize = true;
            InsertFXTiny();
        }
    }
    private void ClearTiny(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        if(eventParam == GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER)
        {
            Vector3 tinyScale = transform.localScale;
            // Swapping only restores the size; unlike rebirth, it leaves the GameController timer
            // as it is.
            if (tinyScale.y < 1f && !isTouchCave)
            {
                tinyScale /= sizeTiny;
                transform.localScale = tinyScale;
            }
        }
        if (eventParam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            Vector3 tinyScale = transform.localScale;
            if (tinyScale.y < 1f && !isTouchCave)
            {
                tinyScale /= sizeTiny;
                transform.localScale = tinyScale;
            }
            GameController.Instance.timeTinyCooldown = 0f;
        }
    }
    //Unregister events
    private void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= OnScaleToTinySize;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ClearTiny;
    }
    //Visual effect of shrink|grow character
    private void InsertFXTiny()
    {
        // Under negative gravity, the effect spawns rotated 180 degrees about z.
        if (GameController.Instance.isGravityNegative == false)
        {
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[1].fxCore, parentConstructor.transform.position,
            Quaternion.Euler(0.0f, 0.0f, 0.0f));
        }
        else
        {
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[1].fxCore, parentConstructor.transform.position,
            Quaternion.Euler(0.0f, 0.0f, 180.0f));
        }
        SoundEffectManager.Instance.PlaySoundEffect(1, 2, 0.5f);
    }
}
