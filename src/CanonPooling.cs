/*
 * Shoots pooled bullets from the barrel on a fixed interval. OnInit creates poolSize inactive
 * bullets under the barrel and keeps the interval in timeShootAgain, so timeShootCooldown serves
 * as the countdown. When it runs out, OnRecycleUse takes the next pool slot and, if that bullet is
 * inactive, places it at the barrel and sets its velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanonPooling : SpecialComponentBase
{
    private float timeShootAgain;
    private int bulletCount;
    List<GameObject> listBullets = new List<GameObject>();
    public int poolSize;
    public GameObject bulletPrefab;
    public GameObject barrel;
    public float bulletSpeed;
    public float timeShootCooldown;
    protected override void OnInit()
    {
        OnCreateNewPool();
        timeShootAgain = timeShootCooldown;
    }
    protected override void OnPlaying()
    {
        if (timeShootCooldown > 0f)
        {
            timeShootCooldown -= Time.deltaTime;
        }
        else
        {
            OnRecycleUse();
            timeShootCooldown = timeShootAgain;
        }
    }
    private void OnCreateNewPool()
    {
        for(int i = 0; i < poolSize; i++)
        {
            GameObject _bullet = Instantiate(bulletPrefab, barrel.transform);
            _bullet.SetActive(false);
            listBullets.Add(_bullet);
        }
    }
    private void OnRecycleUse()
    {
        if (bulletCount < listBullets.Count)
        {
            bulletCount++;
        }
        if (bulletCount == listBullets.Count)
        {
            bulletCount = 0;
        }
        if (listBullets[bulletCount].activeInHierarchy == false)
        {
            listBullets[bulletCount].SetActive(true);
            listBullets[bulletCount].transform.position = barrel.transform.position;
            listBullets[bulletCount].transform.rotation = barrel.transform.rotation;
            // The barrel's local up axis sets the direction, so a barrel turned 90 degrees about z
            // shoots along world -x at bulletSpeed.
            Vector2 shootDir = barrel.transform.up;
            shootDir.Normalize();
            listBullets[bulletCount].GetComponent<Rigidbody2D>().velocity = shootDir * bulletSpeed;
        }
    }
}
