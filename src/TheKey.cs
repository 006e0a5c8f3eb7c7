/*
 * A pickup that reacts to an MC_FOOT collider. It spawns an effect one unit above itself, adds a
 * key to the match and to achievement slot 2, saves achievements, plays a sound and removes
 * itself.
 */
using UnityEngine;

public class TheKey : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("MC_FOOT"))
        {
            Instantiate(FXManager.Instance.fxGroup[1].fxFile[0].fxCore,
            new Vector3(transform.position.x, transform.position.y+1),
            transform.rotation);
            GameMatchManager.Instance.BonusKey(1);
            AchievementBaseManager.Instance.BonusArchievermentCollection(1);
            AchievementBaseManager.Instance.SaveData();
            SoundEffectManager.Instance.PlaySoundEffect(1, 3, 1);
            Destroy(gameObject);
            // On level 0, the key tutorial is shown while its tutorial flag is still unset.
            if (PlayerBaseManager.Instance.playerInfo.levelSelected == 0 && !PlayerBaseManager.Instance.tutorials[tutorialIndex.COLLECTED_KEY])
            {
                HudInGame.Instance.CollectedKeyTutorial();
            }
        }
    }
}
