/*
 * Shrinks the object by valueScale on press and restores the scale captured in Start on release;
 * for example, scale 1 with 0.1 gives 0.9.
 */
using UnityEngine;

public class EffectButtonPress : MonoBehaviour
{

    Vector3 defaultSize;
    void Start()
    {
        defaultSize = transform.localScale;
    }

    public void PressDown(float valueScale)
    {
        transform.localScale = new Vector3(defaultSize.x - valueScale, defaultSize.y - valueScale);
    }

    public void PressUp()
    {
        transform.localScale = defaultSize;
    }
}
