/*
 * Handles a collectible gem. When a collider tagged MC_FOOT touches it, numberValue is added to
 * the player's temporary coin total, and an effect, a sound and the HUD value are shown. The
 * collider is then disabled and the material tinted clear, so the gem looks gone, but the object
 * is never destroyed. A REBORNCHARACTER event re-enables the collider and restores a white tint,
 * so the gem can be collected again after rebirth.
 */
using UnityEngine;

public class GemItem : MonoBehaviour
{
    #region VARIABLES
    private Collider2D thisCollider;
    private Renderer thisRenderer;
    public float numberValue;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        thisCollider = gameObject.GetComponent<Collider2D>();
        thisRenderer = gameObject.GetComponent<Renderer>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ReStore;
    }
    #endregion
    #region CUSTOM_FUNCTION
    private void ReStore(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        switch (eventparam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                thisCollider.enabled = true;
                thisRenderer.material.color = Color.white;
                break;
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ReStore;
    }
    #endregion
    #region BUILDIN_FUNCTION
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            PlayerBaseManager.Instance.tempInfo.coinCollected += numberValue;
            // Disabling the collider keeps later contacts from adding the value again until a
            // reborn event turns it back on.
            thisCollider.enabled = false;
            thisRenderer.material.color = Color.clear;
            InsertFxCollected();
            HudInGame.Instance.DisplayGemValueCollected(numberValue);
        }
    }
    private void InsertFxCollected()
    {
        GameMatchManager.Instance.DisplayGem();
        Instantiate(FXManager.Instance.fxGroup[1].fxFile[0].fxCore, transform.position, transform.rotation);
        SoundEffectManager.Instance.PlaySoundEffect(1, 3, 1.0f);
    }
    #endregion
}
