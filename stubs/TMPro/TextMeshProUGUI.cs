// Stand-in for the TextMesh Pro text component: it holds its text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { public string text = ""; }
}
