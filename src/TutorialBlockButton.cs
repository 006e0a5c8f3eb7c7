using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Enables the Button on this GameObject only when tutorial flag 6 is set in PlayerBaseManager. The
/// flag is read once in Start, so later changes take effect only when the object starts again.
/// </summary>
public class TutorialBlockButton : MonoBehaviour
{
    private Button thisButton;

    private void Start()
    {
        thisButton = this.gameObject.GetComponent<Button>();

        if (!PlayerBaseManager.Instance.tutorials[6])
        {
            thisButton.interactable = false;
        }
        else
        {
            thisButton.interactable = true;
        }
    }
}
