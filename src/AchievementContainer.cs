/*
 * Builds the achievement list screen and shows the player's coin total. Each enable instantiates
 * one row per saved entry from the prefab and copies the name, description, reward, progress and
 * button state into it from AchievementBaseManager. Rows subscribe to EventDestroy and remove
 * themselves when DestroyWithDisable raises it. Every enable adds a full set of rows, so the old
 * set has to go through that event before the screen is shown again, or rows pile up.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementContainer : MonoBehaviour
{

    public AchievementController AchievementPrefab;
    public Text txtGemCollected;

    private static AchievementContainer mInstance;
    public static AchievementContainer Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<AchievementContainer>();
            }
            return mInstance;
        }
    }
    private void OnEnable()
    {
        IntiateArchieverment();
        DisplayGemCollected();
    }

    /// <summary>
    /// Row i is bound to entry i and icon i. A later claim uses idArchieverment = i to find its
    /// entry.
    /// </summary>
    private void IntiateArchieverment()
    {
        for (int i = 0; i < AchievementBaseManager.Instance.archievermentPref.InFoCollected.Length; i++)
        {
            AchievementController achievementController = Object.Instantiate(AchievementPrefab, this.transform);
            if (i < AchievementBaseManager.Instance.archievermentPref.InFoCollected.Length)
            {
                achievementController.idArchieverment = i;
                achievementController.currentCollected = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfCollected;
                achievementController.imgAvatar.sprite = AchievementBaseManager.Instance.archieverments[i].iconAvatar;                
                achievementController.txtName.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].archievermentName;
                achievementController.txtDescription.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].descriptionArchieverment;


                achievementController.itemType = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].itemType;
                achievementController.numberOfRequest = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfRequest;
                achievementController.txtRequestNumber.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfRequest.ToString();
                // Unfinished entries get an active claim button only once the counter reaches the
                // target. Done entries show a full grey row with no button.
                if (!AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].isDone)
                {
                    if (AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfCollected >= AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfGuiness)
                    {
                        achievementController.btnPurches.interactable = true;
                    }
                    else
                    {
                        achievementController.btnPurches.interactable = false;
                    }
                }
                else
                {
                    achievementController.txtProgess.text = "Done";
                    achievementController.imgProgessBar.fillAmount = 1;
                    achievementController.imgRequest.color = Color.gray;
                    achievementController.btnPurches.interactable = false;
                }
                // Written after the Done branch, so a done achievement keeps its Done label.
                if (!AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].isDone)
                {
                    // Example: 3 collected against a target of 10 shows "3 / 10".
                    achievementController.txtProgess.text = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfCollected +" / "+ AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfGuiness; 
                }
                // Float division, so 3 against 10 fills the bar to 0.3. This line runs for done
                // rows as well and replaces the 1 set above with this ratio.
                achievementController.imgProgessBar.fillAmount = (AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfCollected / AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfGuiness);
                achievementController.itemType = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].itemType;
                achievementController.numberOfRequest = AchievementBaseManager.Instance.archievermentPref.InFoCollected[i].numberOfRequest;


            }
        }
    }
    /// <summary>
    /// Shows playerInfo.coin. It is called on enable and again after a GOLD reward is claimed.
    /// </summary>
    public void DisplayGemCollected()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }


    public delegate void AchivementDestroy(bool eventParam);
    public static event AchivementDestroy EventDestroy;
    /// <summary>
    /// Passes true, so each row that subscribed in its Start destroys its own game object.
    /// </summary>
    public void DestroyWithDisable()
    {
        AchievementContainer.EventDestroy(true);
    }
}
