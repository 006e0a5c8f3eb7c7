/*
 * Drives a pressable switch in one of two modes picked by typeSelected. In EVELATOR mode, each
 * trigger-stay step moves platLanding toward pointLanding, and after a collider leaves, OnPlaying
 * carries it back to its starting position. In PULL_GATE mode, each trigger-stay step, up to
 * maxValueForAction times, spawns a water prefab at waterTap and starts delayed one-off moves of
 * platLanding and waterBongke. The REBORNCHARACTER match event resets the use count and the red
 * colour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*About this section, which is consist of 2 sub values about of action, PULL_GATE and EVELATOR */
public class ButtonPower : SpecialComponentBase
{
    public enum POWER_TYPE
    {
        EVELATOR,
        PULL_GATE
    }
    /* Start n End local of [EVELATOR] type is position of A and B, then, EVELATOR will move up and down around the between, first time will move up from local.start to local.end, second time will move down to local.start */
    private Vector3 startLocalOfPlatLanding;
    /// <summary>
    /// Set by any trigger exit in EVELATOR mode and cleared once the platform is back at its start;
    /// while it is true, OnPlaying pulls the platform home.
    /// </summary>
    private bool isNotHolding;
    /// <summary>
    /// Counts PULL_GATE uses; water spawns only while it is below maxValueForAction, and it goes
    /// back to 0 on REBORNCHARACTER.
    /// </summary>
    private int currentValueOfAction;
    private SpriteRenderer thisRenderer;
    public POWER_TYPE typeSelected;
    public GameObject platLanding;
    public GameObject pointLanding;
    public GameObject waterPiePrefab;
    public GameObject waterTap;
    public GameObject waterBongke;
    public float timeActionAgain;
    public float speedOfPlatLanding;
    public int maxValueForAction;
    protected override void OnInit()
    {
        thisRenderer = gameObject.GetComponent<SpriteRenderer>();
        startLocalOfPlatLanding = platLanding.transform.position;
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += RestoreValueAction;
    }
    private void RestoreValueAction(GameMatchEventState.GAMEMATCH_STATE eventparam)
    {
        if (eventparam == GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            currentValueOfAction = 0;
            thisRenderer.color = Color.red;
        }
    }
    protected override void OnPlaying()
    {
        switch (typeSelected)
        {
            case POWER_TYPE.EVELATOR:
                if (isNotHolding)
                {
                    platLanding.transform.position = 
                    Vector3.MoveTowards(platLanding.transform.position, startLocalOfPlatLanding,
                    speedOfPlatLanding * Time.deltaTime);
                }
                // MoveTowards lands on the target once the gap is within one step, so this check
                // ends the return trip.
                if(platLanding.transform.position == startLocalOfPlatLanding)
                {
                    isNotHolding = false;
                }
                break;
            case POWER_TYPE.PULL_GATE:
                break;
        }
    }
    /// <summary>
    /// Runs on every physics step for each collider inside, so a PULL_GATE press can use up several
    /// counts in a row while something stays on it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        InteractiveAction();
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (typeSelected == POWER_TYPE.EVELATOR)
        {
            isNotHolding = true;
        }
        if(other.gameObject.CompareTag("MC_FOOT"))
        {
            thisRenderer.color = Color.red;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only non-trigger colliders count here; for PULL_GATE with uses left, a water effect
        // appears 0.2 seconds later, and the hero's foot hides the button by clearing its colour.
        if(other.isTrigger == false)
        {
            if(typeSelected == POWER_TYPE.PULL_GATE && currentValueOfAction < maxValueForAction)
            {
                StartCoroutine(InstantiateEffectWater());
            }
            if (other.gameObject.CompareTag("MC_FOOT"))
            {
                thisRenderer.color = Color.clear;
                return;
            }
        }
    }
    private IEnumerator InstantiateEffectWater()
    {
        yield return new WaitForSeconds(0.2f);
        // Takes the effect from FXManager group 1, file 1, places it at the tap's x and y, and
        // subtracts 0.2 from both scale axes, so a scale of 1 becomes 0.8.
        GameObject fxWater = Instantiate(FXManager.Instance.fxGroup[1].fxFile[1].fxCore, new Vector3(waterTap.transform.position.x, 
        waterTap.transform.position.y), waterTap.transform.rotation);
        fxWater.transform.localScale = new Vector3(fxWater.transform.localScale.x - 0.2f, fxWater.transform.localScale.y - 0.2f);
    }
    private void InteractiveAction()
    {
        switch(typeSelected)
        {
            case POWER_TYPE.EVELATOR:
                platLanding.transform.position = Vector3.MoveTowards(platLanding.transform.position, pointLanding.transform.position, speedOfPlatLanding * Time.deltaTime);
                break;
            case POWER_TYPE.PULL_GATE:
                if (waterPiePrefab != null && currentValueOfAction < maxValueForAction)
                {
                    Instantiate(waterPiePrefab, waterTap.transform.position, waterTap.transform.rotation);
                    StartCoroutine(MovePlatLandingUp());
                    currentValueOfAction++;
                    StartCoroutine(MoveBongkeDown());
                }
                break;
        }
    }
    private IEnumerator MoveBongkeDown()
    {
        yield return new WaitForSeconds(1f);
        // After a 1 second wait, moves waterBongke down once by one frame's worth of
        // speedOfPlatLanding, not in a continuous slide.
        waterBongke.transform.Translate(Vector3.down * speedOfPlatLanding * Time.deltaTime);
    }
    private IEnumerator MovePlatLandingUp()
    {
        yield return new WaitForSeconds(1f);
        // After 1 second, moves platLanding at most 0.2 units toward pointLanding in a single
        // step.
        platLanding.transform.position = Vector3.MoveTowards(platLanding.transform.position, pointLanding.transform.position, 0.2f);
    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= RestoreValueAction;
    }
}
