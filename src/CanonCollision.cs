/*
 * Fires a limited clip of bullets on demand and shows the count left as "left / clip" text. Each
 * FireOneShot call uses one shot, spawns a bullet at the barrel and launches it toward -x when
 * this object's x scale is positive and toward +x otherwise; once the clip is empty, the
 * dummyBullet object is hidden. The REBORNCHARACTER match event refills the clip and shows the
 * dummy again.
 */
using UnityEngine;
using TMPro;
public class CanonCollision : MonoBehaviour
{
    private int stackFire;
    public int bulletClip;
    public float farRange;
    public float heightRange;
    public GameObject dummyBullet;
    public GameObject barrel;
    public GameObject bulletPrefab;
    public TextMeshProUGUI txtBulletDisplay;
    private void Start()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreDummyBullet;
        txtBulletDisplay.text = bulletClip.ToString() + " / " + bulletClip.ToString();
        stackFire = bulletClip;
    }
    private void RestoreDummyBullet(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if(eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            dummyBullet.SetActive(true);
            // On rebirth shots come back and the text shows the full clip again.
            stackFire = bulletClip;
            txtBulletDisplay.text = stackFire.ToString() + " / " + bulletClip.ToString();
        }
    }
    public void FireOneShot()
    {
        stackFire--;
        // stackFire is decremented before the check, so with a clip of 3 the fourth call takes it
        // to -1 and only hides the dummy.
        if (stackFire > -1)
        {
            txtBulletDisplay.text = stackFire.ToString() + " / " + bulletClip.ToString();
            GameObject bulletFire = Instantiate(bulletPrefab, barrel.transform.position, barrel.transform.rotation);
            if(transform.localScale.x > 0f)
            {
                bulletFire.GetComponent<Rigidbody2D>().velocity = new Vector2(-farRange, heightRange);
            }
            else
            {
                bulletFire.GetComponent<Rigidbody2D>().velocity = new Vector2(farRange, heightRange);
            }
        }
        else
        {
            dummyBullet.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreDummyBullet;
    }
}
