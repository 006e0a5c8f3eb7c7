/*
 * Runs a turret that fires pooled bullets at a collider tagged mcTag while it stays in range.
 * OnInit builds poolSize inactive bullets under objectWatcher, and OnPlaying counts the cooldown
 * down by frame time. On each stay callback the turret aims objectWatcher, and once the cooldown
 * has run out it moves to the next pool slot and fires that bullet if it is not already in flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyWatcherMan : SpecialComponentBase
{
    public GameObject objectWatcher;
    public int poolSize;
    List<GameObject>listObject = new List<GameObject>();
    /// <summary>
    /// Index of the pool slot to fire; it is advanced before each shot attempt.
    /// </summary>
    private int bulletCount;

    public float timeShootCooldown;
    private float timeShootCooldownAgain;
    public float bulletSpeed;
    public GameObject bulletPrefab;
    private Vector3 defaultScale;

    public Animator animationController;
    public string SHOOT;
    public string mcTag;
    protected override void OnInit()
    {
        timeShootCooldownAgain = timeShootCooldown;
        OnCreatePool();
        defaultScale = transform.localScale;
    }
    protected override void OnPlaying()
    {
        if (timeShootCooldown > 0)
        {
            timeShootCooldown -= Time.deltaTime;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag(mcTag))
        {
            // The angle comes from the target's world x times 2, not from its direction to the
            // turret.
            objectWatcher.transform.rotation = Quaternion.Euler(0,0,other.transform.position.x * 2);
            if (timeShootCooldown <= 0)
            {
                // Wraps the index so it never equals Count: with 3 bullets the slots used go 1, 2,
                // 0, 1, and so on.
                if (bulletCount < listObject.Count)
                {
                    bulletCount += 1;
                }
                if (bulletCount == listObject.Count)
                {
                    bulletCount = 0;
                }

                animationController.SetBool(SHOOT,true);
                StartCoroutine(EndAnimationShoot());
                // If the chosen bullet is still active, the shot is skipped and the cooldown stays
                // expired, so the next stay callback tries the following slot.
                if (!listObject[bulletCount].activeInHierarchy)
                {
                    listObject[bulletCount].SetActive(true);
                    
                    listObject[bulletCount].transform.position = objectWatcher.transform.position;

                    listObject[bulletCount].transform.rotation = objectWatcher.transform.rotation;
                    
                    // Unparenting keeps a flying bullet from following the turret's moves and
                    // rotation.
                    listObject[bulletCount].transform.parent = null;

                    Vector2 _directionShoot = other.transform.position - objectWatcher.transform.position;
                    _directionShoot.Normalize();
                    
                    // Example: target 4 units right and 3 up gives direction (0.8, 0.6); with
                    // bulletSpeed 10 the velocity is (8, 6).
                    listObject[bulletCount].GetComponent<Rigidbody2D>().velocity = (_directionShoot) * (bulletSpeed);
                    
                    timeShootCooldown = timeShootCooldownAgain;
                }

            }
        }
    }

    IEnumerator OnResetTimeShootCoolDown()
    {
        yield return new WaitForSeconds(2);
        timeShootCooldown = timeShootCooldownAgain;
    }

    void OnCreatePool()
    {
        for(int i = 0;i < poolSize;i++)
        {
            // Bullets start as inactive children of objectWatcher.
            GameObject _bullet = Instantiate(bulletPrefab,objectWatcher.transform);
            _bullet.SetActive(false);
            listObject.Add(_bullet);
        }
    }

    IEnumerator EndAnimationShoot()
    {
        yield return new WaitForSeconds(.2f);
        animationController.SetBool(SHOOT,false);
    }
}
