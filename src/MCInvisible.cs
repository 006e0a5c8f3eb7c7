/*
 * Makes the hero temporarily invisible. An INVISIBLE event broadcasts DISABLE_COLLIDER, turns on
 * Spine ghosting, disables bodyBox, grays the material and schedules UnHiding after timeUnHiding
 * seconds; UnHiding reverses each change and broadcasts ENABLE_COLLIDER. Swap and reborn end the
 * effect early, and game over, reborn and swap cancel the pending end burst. OnInit adds the ghost
 * component and subscribes, and OnDestroy unsubscribes.
 */
using Spine.Unity.Modules;
using UnityEngine;

public class MCInvisible : SpecialComponentBase
{
    MCCapacity parentConstructor;

    MeshRenderer thisMeshRenderer;

    SkeletonGhost ghostShader;

    public float timeUnHiding;
    public Collider2D bodyBox;

    protected override void OnInit()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += OnInvisibleEffect;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ClearInvisible;
        thisMeshRenderer = gameObject.GetComponent<MeshRenderer>();
        // Added once at init and kept off until invisibility starts.
        ghostShader = gameObject.AddComponent<SkeletonGhost>();
        ghostShader.ghostingEnabled = false;
        // Effects spawn at this hero's position rather than this object's.
        parentConstructor = gameObject.GetComponentInParent<MCCapacity>();
    }

    protected override void OnPlaying()
    {
    }

    void OnInvisibleEffect(MCEventState.MC_STATE eventState)
    {
        if(eventState == MCEventState.MC_STATE.INVISIBLE)
        {
            GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.DISABLE_COLLIDER);
            ghostShader.ghostingEnabled = true;
            bodyBox.enabled = false;
            // Reading material gives this renderer its own instance, so the gray tint stays off
            // other renderers; UnHiding writes white and phase 0 back.
            thisMeshRenderer.material.SetColor("_FillColor", Color.gray);
            thisMeshRenderer.material.SetFloat("_FillPhase",0.5f);
            // Published for other code to read; reborn zeroes it.
            GameController.Instance.timeInvisibleCooldown = timeUnHiding;
            // The effect burst plays now and again at the end: with timeUnHiding 5, bursts come at
            // 0 s and 5 s, and UnHiding runs at 5 s.
            Invoke("UnHiding",timeUnHiding);
            Invoke("InsertFXInvisible", timeUnHiding);
            InsertFXInvisible();
        }    
    }

    void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= OnInvisibleEffect;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ClearInvisible;
    }

    void ClearInvisible(GameMatchEventState.GAMEMATCH_STATE eventParam)
    {
        switch(eventParam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER:            
            ghostShader.ghostingEnabled = false;
            // Ends invisibility at once when heroes swap.
            UnHiding();
            break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:            
            ghostShader.ghostingEnabled = false;
            UnHiding();
            // Reborn additionally clears the published cooldown.
            GameController.Instance.timeInvisibleCooldown = 0f;
            break;
        }
        if(eventParam == GameMatchEventState.GAMEMATCH_STATE.GAMEOVER||eventParam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER||eventParam == GameMatchEventState.GAMEMATCH_STATE.SWAPCHARACTER)
        {
            // Only the delayed burst is cancelled; a scheduled UnHiding still runs later and
            // rewrites the visible state.
            CancelInvoke("InsertFXInvisible");
        }
    }

    void UnHiding()
    {
        // Safe to call when not invisible, since every step just writes the normal state.
        ghostShader.ghostingEnabled = false;
        bodyBox.enabled = true;
        thisMeshRenderer.material.SetColor("_FillColor", Color.white);
        thisMeshRenderer.material.SetFloat("_FillPhase",0f);
        GenericDelegate<MCEventState.MC_STATE>.TriggerEvent(MCEventState.MC_STATE.ENABLE_COLLIDER);
    }

    void InsertFXInvisible()
    {
        if(!GameController.Instance.isGravityNegative)
        {
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[0].fxCore, parentConstructor.transform.position, Quaternion.Euler(0f,0f,0f));
        }  
        else
        {
            Instantiate(FXManager.Instance.fxGroup[0].fxFile[0].fxCore, parentConstructor.transform.position, Quaternion.Euler(0f,0f,180f));
        }    
        SoundEffectManager.Instance.PlaySoundEffect(1,1, 0.5f);
    }
}
