/*
 * Sweeps a cannon back and forth and fires pooled bullets once something enters its trigger. While
 * nothing is inside, OnPlaying swings the z angle between -shakingRadiant and +shakingRadiant by
 * speedShaking per frame, and sideSelectFirst holds the current direction. Any collider entering
 * sets isScan, which freezes the sweep; when the cooldown is over, ReUse fires the next free
 * bullet along the line from this object to prefabContainer, clears isScan and restarts the
 * cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanonXRay : SpecialComponentBase
{
    public enum FIRST_SIDE
    {
        LEFT_FIRST,
        RIGHT_FIRST
    }
    private bool isScan;
    /// <summary>
    /// Used as the z angle in degrees by Quaternion.Euler.
    /// </summary>
    private float rotateRadiant;
    private float timeShootCooldown;
    private int objectCounter;
    List<GameObject> poolObject = new List<GameObject>();
    RaycastHit2D xrayHit;
    public int poolSize;
    public float timeWaitShootAgain;
    public GameObject bulletPrefab;
    public GameObject prefabContainer;
    public float prefabSpeed;
    public FIRST_SIDE sideSelectFirst;
    public float shakingRadiant;
    public float speedShaking;
// Call on first time load scene
    protected override void OnInit()
    {
        if(sideSelectFirst == FIRST_SIDE.LEFT_FIRST)
        {
            rotateRadiant = -shakingRadiant;
        }
        if(sideSelectFirst == FIRST_SIDE.RIGHT_FIRST)
        {
            rotateRadiant = shakingRadiant;
        }
        transform.rotation = Quaternion.Euler(0f, 0f, rotateRadiant);
        CreatePool();
    }
// Call on updated units of time
    protected override void OnPlaying()
    {
        if (timeShootCooldown > 0f)
        {
            timeShootCooldown -= Time.deltaTime;
        }
        // The direction flips only once the angle reaches the limit, and the second if runs in the
        // same frame, so with limit 30 and speed 4 the angle goes 28, 32, then back to 28.
        if (isScan == false)
        {
            if (sideSelectFirst == FIRST_SIDE.LEFT_FIRST)
            {
                if (rotateRadiant < shakingRadiant)
                {
                    rotateRadiant += speedShaking;
                }
                else
                {
                    sideSelectFirst = FIRST_SIDE.RIGHT_FIRST;
                }
            }
            if (sideSelectFirst == FIRST_SIDE.RIGHT_FIRST)
            {
                if (rotateRadiant > -shakingRadiant)
                {
                    rotateRadiant -= speedShaking;
                }
                else
                {
                    sideSelectFirst = FIRST_SIDE.LEFT_FIRST;
                }
            }
            transform.rotation = Quaternion.Euler(0f, 0f, rotateRadiant);
        }
        else
        {
            // If ReUse finds its slot busy, the cooldown is not reset and isScan stays set, so it
            // tries again next frame.
            if (timeShootCooldown <= 0f)
            {
                ReUse();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        isScan = true;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        isScan = false;
    }
    /// <summary>
    /// Bullets start at prefabContainer and are parented to it until fired.
    /// </summary>
    private void CreatePool()
    {
        objectCounter = 0;
        for(int i = 0; i < poolSize; i++)
        {
            GameObject obj = Instantiate(bulletPrefab, prefabContainer.transform.position, prefabContainer.transform.rotation);
            obj.transform.SetParent(prefabContainer.transform);
            obj.SetActive(false);
            poolObject.Add(obj);
        }
    }
    private void ReUse()
    {
        if(objectCounter < poolObject.Count)
        {
            objectCounter++;
        }
        if(objectCounter == poolObject.Count)
        {
            objectCounter = 0;
        }
        // The counter steps forward and then wraps, so with poolSize 2 the slots go 1, 0, 1.
        if (poolObject[objectCounter].activeInHierarchy == false)
        {
            Vector2 shootDir = prefabContainer.transform.position - transform.position;
            shootDir.Normalize();
            poolObject[objectCounter].SetActive(true);
            poolObject[objectCounter].transform.position = prefabContainer.transform.position;
            poolObject[objectCounter].transform.rotation = prefabContainer.transform.rotation;
            // Unparenting lets the bullet fly free of the cannon's rotation once fired.
            poolObject[objectCounter].transform.parent = null;
            poolObject[objectCounter].GetComponent<Rigidbody2D>().velocity = shootDir * prefabSpeed;
            isScan = false;
            timeShootCooldown = timeWaitShootAgain;
        }
    }
}
