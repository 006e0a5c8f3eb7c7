// Stand-in for the Spine runtime's ghosting effect: a component with its on/off flag.
namespace Spine.Unity.Modules
{
    public class SkeletonGhost : UnityEngine.MonoBehaviour { public bool ghostingEnabled = true; }
}
