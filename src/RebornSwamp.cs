/*
 * Checkpoint. When a collider tagged MC_FOOT enters, it releases the parent hinge if there is one
 * and sets the ESCAPE animation flag. It also adds one goodness achievement point, saves it, and
 * makes this object's position the match's reborn point. A sound plays only when the reborn point
 * actually changes. On level 4 a reborn tutorial is shown while tutorials[7] is unset.
 */
using UnityEngine;

public class RebornSwamp : SpecialComponentBase
{
    #region VARIABLES
    private HingeJoint2D hingeObject;
    private Collider2D thisCollider;
    public Animator animationController;
    public GameObject dummyGraphic;
    #endregion
    #region CUSTOM_FUNCTION
    protected override void OnInit()
    {
        hingeObject = gameObject.GetComponentInParent<HingeJoint2D>();
        thisCollider = gameObject.GetComponent<Collider2D>();
    }
    protected override void OnPlaying()
    {
        
    }
    #endregion
    #region BUILDIN_FUNCTION
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            if(hingeObject!=null)
            {
                hingeObject.enabled = false;
            }
            if(animationController!=null)
            {
                animationController.SetBool("ESCAPE", true);
            }
            // The bonus and the save run on every entry, even when this checkpoint is already the
            // current reborn point.
            AchievementBaseManager.Instance.BonusArchievermentGoodness(1);
            AchievementBaseManager.Instance.SaveData();
            if(transform.position != GameMatchManager.Instance.rebornLocal)
            {
                SoundEffectManager.Instance.PlaySoundEffect(2, 8, 0.5f);
                GameMatchManager.Instance.rebornLocal = transform.position;
            }
            if (PlayerBaseManager.Instance.playerInfo.levelSelected == 4 && !PlayerBaseManager.Instance.tutorials[7])
            {
                HudInGame.Instance.RebornTutorial();
            }
        }
    }
    #endregion
}
