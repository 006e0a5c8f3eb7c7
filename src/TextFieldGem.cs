/*
 * Label showing the player's coin count as gems. It is set in Start and refreshed through
 * DisplayGemCollected, and other code reaches it through the lazily found Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFieldGem : MonoBehaviour
{
    public Text txtGemCollected;

    //Safe singleton
    private static TextFieldGem mInstance = null;

    public static TextFieldGem Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Instance stays null if no TextFieldGem exists in the scene.
                mInstance = GameObject.FindObjectOfType(typeof(TextFieldGem)) as TextFieldGem;
            }
            return mInstance;
        }
    }

    private void Start()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }

    //Display Gem Collect
    public void DisplayGemCollected()
    {
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }
}
