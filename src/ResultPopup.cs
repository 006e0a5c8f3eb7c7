/*
 * Enables the double-reward button each time the popup opens while an ad is loaded, and disables
 * it once pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPopup : MonoBehaviour
{
    public Button btnX2Reward;
    private void OnEnable()
    {
        // When no ad is loaded, the button keeps whatever interactable state it already had.
        if (AdsManager.Instance.isLoaded &&btnX2Reward!=null )
        {
            btnX2Reward.interactable = true;
        }
    }

   public void DisableAfterPress()
    {
        if(btnX2Reward != null)
        {
            btnX2Reward.interactable = false;
        }
    }
}
