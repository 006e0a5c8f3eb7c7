/*
 * Gives an enemy a hit count. Each collider tagged THE_KILLER entering the trigger removes one
 * health, and a hit that arrives at zero health hides enemyPrefabs and spawns an effect. A
 * REBORNCHARACTER event restores the starting health and shows the enemy again.
 */
using UnityEngine;

public class EnemyUseHP : SpecialComponentBase
{
    private float healthRegen;
    public float health;
    public GameObject enemyPrefabs;

    protected override void OnInit()
    {
        healthRegen = health;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += ReBorn;
    }

    protected override void OnPlaying()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("THE_KILLER"))
        {
            // With health 2 the enemy takes hits 2 to 1 and 1 to 0, and the third hit, at 0, hides
            // it.
            if (health > 0)
            {
                health -= 1;
            }
            else
            {
                health = 0;
                enemyPrefabs.SetActive(false);
                // The effect is the third entry of FXManager's second group, scaled to four times
                // the enemy's scale.
                GameObject _fx = Instantiate(FXManager.Instance.fxGroup[1].fxFile[2].fxCore, transform.position, transform.rotation);
                _fx.transform.localScale = enemyPrefabs.transform.localScale * 4;
            }
        }
    }

    private void ReBorn(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        if (eventstate == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            health = healthRegen;
            enemyPrefabs.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= ReBorn;
    }
}
