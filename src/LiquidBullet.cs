/*
 * Projectile that disappears on any trigger contact and ends the match when that contact is tagged
 * MC_FOOT or MC. It turns invisible on a GAMEOVER event and white again on REBORNCHARACTER. It
 * listens on the shared game-match delegate from Start until OnDestroy.
 */
using UnityEngine;

public class LiquidBullet : MonoBehaviour
{
    #region VARIABLES
    private SpriteRenderer thisSpriteRenderer;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ChangeRenderer;
    }
    private void ChangeRenderer(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        switch (eventparam)
        {
            case GameMatchEventState.GAMEMATCH_STATE.GAMEOVER:
                thisSpriteRenderer.color = Color.clear;
                break;
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                thisSpriteRenderer.color = Color.white;
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The bullet deactivates on every contact, not only contact with the character, so any
        // other trigger it meets also consumes it.
        gameObject.SetActive(false);
        if(other.gameObject.CompareTag("MC_FOOT") || other.gameObject.CompareTag("MC"))
        {
            GameMatchStateControl.MakeGameOver();
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ChangeRenderer;
    }
    #endregion
}
