/*
 * Shows an icon in black when a DISABLE_COLLIDER character event arrives and hides it, by tinting
 * it clear, on ENABLE_COLLIDER. The icon starts hidden. Each frame, if targetFollow is set, the
 * icon is placed at the target's position offset by xFollowRange and yFollowRange.
 */
using UnityEngine;

public class IconNotUnderstand : SpecialComponentBase
{
    #region VARIABLES
    private SpriteRenderer thisRenderer;
    public GameObject targetFollow;
    public float xFollowRange;
    public float yFollowRange;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        thisRenderer = gameObject.GetComponent<SpriteRenderer>();
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate += OnRender;
        thisRenderer.color = Color.clear;
    }
    private void OnRender(MCEventState.MC_STATE eventparam)
    {
        switch (eventparam)
        {
            case MCEventState.MC_STATE.DISABLE_COLLIDER:
                thisRenderer.color = Color.black;
                break;
            case MCEventState.MC_STATE.ENABLE_COLLIDER:
                thisRenderer.color = Color.clear;
                break;
        }
    }
    protected override void OnPlaying()
    {
        if(targetFollow != null)
        {
            // The two-argument Vector3 sets z to 0, whatever the target's depth. Example: a target
            // at (3, 2) with offsets (0.5, 1) puts the icon at (3.5, 3, 0).
            transform.position = new Vector3(targetFollow.transform.position.x + xFollowRange, targetFollow.transform.position.y + yFollowRange);
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<MCEventState.MC_STATE>.EventDelegate -= OnRender;
    }
    #endregion
}
