/*
 * Spawns a particle effect each time a WATER-tagged collider enters this trigger, offset from this
 * object by rangeXMoveFromThis and rangeYMoveFromThis and scaled to fxScale on x and y.
 */
using UnityEngine;

public class EnviromentFXMaker : MonoBehaviour
{
    GameObject fxCore;
    public int fxGroup;
    public int fxFile;
    public float rangeXMoveFromThis;
    public float rangeYMoveFromThis;
    public float fxScale;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("WATER"))
        {
            // Group 0 with file 0 is treated as unset and swaps in group 1, file 1.
            if(fxGroup == 0 && fxFile == 0)
            {
                fxCore = FXManager.Instance.fxGroup[1].fxFile[1].fxCore;
            }
            else
            {
                fxCore = FXManager.Instance.fxGroup[fxGroup].fxFile[fxFile].fxCore;
            }
            InstantiateFx();
        }
    }
    private void InstantiateFx()
    {
        GameObject _fx = Instantiate(fxCore, new Vector2(transform.position.x + rangeXMoveFromThis, transform.position.y + rangeYMoveFromThis), 
        Quaternion.Euler(0f, 0f, 0f));
        _fx.transform.localScale = new Vector3(fxScale, fxScale);
    }
}
