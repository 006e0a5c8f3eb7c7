/*
 * Fires pooled arrows from this object on a fixed interval. OnInit builds a pool of inactive
 * copies and saves the interval in timeCooldownAgain, so timeCooldown itself becomes the live
 * countdown. When OnPlaying runs it down, it refills the countdown and OnReUseObject places the
 * next pooled arrow at this object and launches it with velocity (frontRange, heightJump).
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowSwamp : SpecialComponentBase
{
    private int countQueue;
    List<GameObject> listArrows = new List<GameObject>();
    private float timeCooldownAgain;
    public float timeCooldown;
    public int poolSize;
    public float frontRange;
    public float heightJump;
    public GameObject arrowPrefab;
    protected override void OnInit()
    {
        OnCreatePool();
        timeCooldownAgain = timeCooldown;
    }
    protected override void OnPlaying()
    {
        if(timeCooldown > 0f)
        {
            timeCooldown -= Time.deltaTime;
        }
        else
        {
            timeCooldown = timeCooldownAgain;
            OnReUseObject();
        }
    }
    private void OnCreatePool()
    {
        for(int i = 0; i < poolSize; i++)
        {
            GameObject arrowSwamp = Instantiate(arrowPrefab, transform);
            arrowSwamp.SetActive(false);
            listArrows.Add(arrowSwamp);
        }
    }
    private void OnReUseObject()
    {
        // The index steps forward before use and wraps to 0 on reaching the count, so with
        // poolSize 3 the slots go 1, 2, 0, 1; an arrow still active at that slot is skipped for
        // this shot rather than reused.
        if (countQueue < listArrows.Count)
        {
            countQueue++;
        }
        if (countQueue == listArrows.Count)
        {
            countQueue = 0;
        }
        if (listArrows[countQueue].activeInHierarchy == false)
        {
            listArrows[countQueue].SetActive(true);
            listArrows[countQueue].transform.position = transform.position;
            listArrows[countQueue].transform.rotation = transform.rotation;
            listArrows[countQueue].GetComponent<Rigidbody2D>().velocity = new Vector2(frontRange, heightJump);
        }
    }
}
