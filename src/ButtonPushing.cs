/*
 * Makes the Button on the same object non-interactable each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPushing : MonoBehaviour
{
    private void OnEnable()
    {
        this.gameObject.GetComponent<Button>().interactable = false;
    }
}
