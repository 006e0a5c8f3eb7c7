/*
 * Drops trapPrefab toward localLanding once something enters its trigger, and disables the trigger
 * so it fires once. On a REBORNCHARACTER match event the drop stops and the trigger is re-enabled
 * half a second later.
 */
using UnityEngine;

public class TowardTrap : SpecialComponentBase
{
    private Collider2D thisCollider;
    private bool isDrop;
    public float speedMove;
    public GameObject trapPrefab;
    public GameObject localLanding;

    protected override void OnInit()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate += EnableCollider;
        thisCollider = gameObject.GetComponent<Collider2D>();
    }
    void EnableCollider(GameMatchEventState.GAMEMATCH_STATE eventstate)
    {
        if(eventstate is GameMatchEventState.GAMEMATCH_STATE.REBORNCHARACTER)
        {
            // The string selects the parameterless overload, which re-enables the collider.
            Invoke("EnableCollider", 0.5f);
            isDrop = false;
        }
    }
    protected override void OnPlaying()
    {
        if (isDrop)
        {
            trapPrefab.transform.position = Vector3.MoveTowards(trapPrefab.transform.position, localLanding.transform.position, speedMove * Time.deltaTime);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        isDrop = true;
        thisCollider.enabled = false;

    }
    private void OnDestroy()
    {
        GenericDelegate<GameMatchEventState.GAMEMATCH_STATE>.EventDelegate -= EnableCollider;
    }
    void EnableCollider()
    {
        thisCollider.enabled = true;
    }
}
