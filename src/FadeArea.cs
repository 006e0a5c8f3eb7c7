/*
 * Drives a fade animation on a trigger area. The Animator bool named by FADEIN turns on while a
 * collider tagged mcFootTag is inside, and turns off one second after that collider leaves. A
 * REBORNCHARACTER game-match event also clears the bool at once. The handler is added to the
 * shared event delegate in Start and removed in OnDestroy.
 */
using UnityEngine;

public class FadeArea : MonoBehaviour
{
    #region VARIABLES
    private SpriteRenderer spriteRender;
    private Animator animationController;
    private bool isFadeIn;
    public string mcFootTag;
    public string FADEIN;
    #endregion
    #region BUILDIN_FUNCTION
    private void Start()
    {
        animationController = GetComponent<Animator>();
        animationController.SetBool(FADEIN, false);
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += PlayAnimationWithGameEvent;
    }
    #endregion
    #region CUSTOM_FUNCTION
    private void PlayAnimationWithGameEvent(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        switch (eventstate)
        {
            case GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER:
                animationController.SetBool(FADEIN, false);
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(mcFootTag))
        {
            animationController.SetBool(FADEIN, true);
            // Re-entering within the one-second delay cancels the pending reset, so a quick exit
            // and return keeps the fade on without a flicker.
            CancelInvoke("SetFalseFadeIn");
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(mcFootTag))
        {
            Invoke("SetFalseFadeIn", 1.0f);
        }
    }
    private void SetFalseFadeIn()
    {
        animationController.SetBool(FADEIN, false);
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= PlayAnimationWithGameEvent;
    }
    #endregion
}
