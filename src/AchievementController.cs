/*
 * Drives one row of the achievement list and handles its claim button. PurchesRequest advances the
 * entry's level through AchievementBaseManager, saves, and pays the reward into PlayerBaseManager.
 * CheckingAfterPurches then redraws the row against the next level. The row subscribes to
 * AchievementContainer.EventDestroy in Start and unsubscribes in OnDestroy, so the container can
 * remove all rows at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementController : MonoBehaviour
{
    public int idArchieverment;
    /// <summary>
    /// Snapshot of the counter, taken when the row is built; claims do not refresh it.
    /// </summary>
    public float currentCollected;
    public GameObject buttonBlocker;
    public Text txtName;
    public Text txtDescription;
    public Text txtRequestNumber;
    public Text txtProgess;
    public Image imgProgessBar;
    public Image imgRequest;
    public Image imgAvatar;
    public Button btnPurches;
    public enum TypeOfRequest
    {
        GOLD,
        IAP,

    }
    public TypeOfRequest itemType;
    /// <summary>
    /// Reward of the level the button currently offers. It is set when the row is built and
    /// replaced after each claim.
    /// </summary>
    public float numberOfRequest;
    private void Start()
    {
        AchievementContainer.EventDestroy += DestroyThis;
    }

    void DestroyThis(bool eventparam)
    {
        if (eventparam)
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        AchievementContainer.EventDestroy -= DestroyThis;
    }
    /// <summary>
    /// The reward uses numberOfRequest as it stood before this claim, so the player is paid for the
    /// level just finished. CheckingAfterPurches loads the next level's amount only afterwards.
    /// </summary>
    public void PurchesRequest()
    {

        AchievementBaseManager.Instance.BonusArchievermentGuiness(idArchieverment);
        AchievementBaseManager.Instance.SaveData();
        AchievementBaseManager.Instance.FillInFoArchievermentWithLevelArchieverment();
        AchievementBaseManager.Instance.LoadArchiverment();
        // GOLD also refreshes the coin label on the list screen; IAP is paid and saved without
        // touching it.
        switch (itemType)
        {
            case TypeOfRequest.GOLD:
                PlayerBaseManager.Instance.CollectCoin(numberOfRequest);
                PlayerBaseManager.Instance.SaveData();
                AchievementContainer.Instance.DisplayGemCollected();
                break;
            case TypeOfRequest.IAP:
                PlayerBaseManager.Instance.CollectIAP(numberOfRequest);
                PlayerBaseManager.Instance.SaveData();
                break;
            default:
                break;
        }
        CheckingAfterPurches();

    }
    /// <summary>
    /// Only the entry matching idArchieverment is changed; the loop passes over the others without
    /// effect.
    /// </summary>
    void CheckingAfterPurches()
    {
        for (int n = 0; n < AchievementBaseManager.Instance.archievermentPref.InFoCollected.Length; n++)
        {
            if (n == idArchieverment)
            {
                // Example: with 3 levels, claiming level 2 raises the level to 3. That marks the
                // entry done for good, and the flag is saved.
                if (AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevel >= AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevelInfo.Length)
                {
                    buttonBlocker.SetActive(true);
                    btnPurches.interactable = false;
                    txtProgess.text = "Done";
                    AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].isDone = true;
                    AchievementBaseManager.Instance.SaveData();

                }
                else if (currentCollected >= AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].numberOfGuiness)
                {
                    buttonBlocker.SetActive(false);
                    btnPurches.interactable = true;
                }
                else
                {
                    buttonBlocker.SetActive(true);
                    btnPurches.interactable = false;
                }
                // Example: a snapshot of 12 against a next target of 20 shows a 0.6 bar and "12 /
                // 20".
                imgProgessBar.fillAmount = (currentCollected / AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].numberOfGuiness);
                if (!AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].isDone)
                {
                    txtProgess.text = currentCollected + " / " + AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].numberOfGuiness;
                }
                txtRequestNumber.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].numberOfRequest.ToString();
                numberOfRequest = AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].numberOfRequest;

                // Guards the array read, so a done entry keeps its old description.
                if (AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevel < AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevelInfo.Length)
                {
                    txtDescription.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevelInfo[AchievementBaseManager.Instance.archievermentPref.InFoCollected[n].archievermentLevel].descriptionOfLevelArchieverment;
                }
            }
        }
    }
}
