/*
 * Scrolls the quad's texture horizontally as the camera moves, at a rate set by speedFollow.
 */
using UnityEngine;

public class QuadLayer : SpecialComponentBase
{
    MeshRenderer thisMeshrenderer;
    public float speedFollow;
    protected override void OnInit()
    {
        thisMeshrenderer = this.gameObject.GetComponent<MeshRenderer>();
    }
    protected override void OnPlaying()
    {
        ChangeOffsetXFollow();
    }

    void ChangeOffsetXFollow()
    {
        Vector2 offsetTextureMain = thisMeshrenderer.material.mainTextureOffset;
        // The offset is camera x × speedFollow × 0.001; for example, x 200 with speedFollow 3
        // gives 0.6.
        offsetTextureMain.x = CameraFollow.Instance.transform.position.x * speedFollow * 0.001f;
        thisMeshrenderer.material.mainTextureOffset = offsetTextureMain;
    }
  
}
