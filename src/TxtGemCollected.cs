/*
 * Label for coins collected. On enable it shows tempInfo.coinCollected. When AdsManager raises
 * EventDisplayReward, it shows the given amount and disables the double-reward button.
 */
using UnityEngine;
using UnityEngine.UI;

public class TxtGemCollected : MonoBehaviour
{
    public Text thisText;
    public Button btnX2Reward;

    private void Start()
    {
        // The subscription on the static event is removed in OnDestroy; OnEnable has already set
        // the initial text before Start runs.
        AdsManager.EventDisplayReward += DisplayReward;
    }

    void DisplayReward(float eventparam)
    {
        thisText.text = "Collected + "+eventparam;
        // Disabling the button stops the doubled reward from being claimed again.
        btnX2Reward.interactable = false;
    }

    private void OnEnable()
    {
        thisText.text = "Collected + " + PlayerBaseManager.Instance.tempInfo.coinCollected;
    }

    private void OnDestroy()
    {
        AdsManager.EventDisplayReward -= DisplayReward;
    }
}
