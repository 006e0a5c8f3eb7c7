/*
 * Shop screen controller, found lazily as a singleton. It shows the player's coin count as gems on
 * start and on enable. It also listens to ButtonShopTab.EventTab to fill the item container. The
 * character tab creates one ItemCharacter per non-null character in each group and hides the IAP
 * packs; the gem tab shows the IAP packs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopContainer : MonoBehaviour
{
    public Text txtGemCollected;
    public Text txtCharacterGemNotify;

    public GameObject itemContainer;
    public ItemCharacter itemCharacterPrefab;
    public GameObject itemWatchVideo;

    public ItemIAP itemIAPPrefab;
    public GameObject[] iapPackage;
    public IAPPackList[] iapPack;

    //Safe singleton
    private static ShopContainer mInstance = null;

    public static ShopContainer Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = GameObject.FindObjectOfType(typeof(ShopContainer)) as ShopContainer;
            }
            return mInstance;
        }
    }

    private void Start()
    {
        // DisplayGemCollected runs in both Start and OnEnable, so the count refreshes whenever the
        // shop is re-enabled.
        DisplayGemCollected();

        ButtonShopTab.EventTab += InsertItem;
        // A single space blanks the notice, the same value EndDisplayCharacterGemNotify restores.
        txtCharacterGemNotify.text = " ";

        AdsManager.Instance.RequestVideoReward();
    }

    private void OnEnable()
    {
        DisplayGemCollected();
    }

    private void InsertItem(string stringParam)
    {
        // Tab names are compared exactly; any other name inserts nothing.
        if (stringParam.Equals("CHARACTER_TAB"))
        {
            InsertCharacter();
        }
        if (stringParam.Equals("GEM_TAB"))
        {
            InsertIAPPack();
        }

    }

    private void InsertCharacter()
    {
        //insert item character
        if (CharacterBaseManager.Instance.characterPref.charactersGroup.Length > 0)
        {
            // Each item is tagged with its group index and its index within the group. Two groups
            // holding 3 and 2 non-null characters give five items, (0,0) through (1,1).
            for (int i = 0; i < CharacterBaseManager.Instance.characterPref.charactersGroup.Length; i++)
            {
                if (CharacterBaseManager.Instance.characterPref.charactersGroup[i] != null)
                {
                    for (int j = 0; j < CharacterBaseManager.Instance.characterPref.charactersGroup[i].characters.Length; j++)
                    {
                        if (CharacterBaseManager.Instance.characterPref.charactersGroup[i].characters[j] != null)
                        {
                            ItemCharacter itemTemp = Instantiate(itemCharacterPrefab, itemContainer.transform);
                            itemTemp.idCharacterType = i;
                            itemTemp.idButton = j;
                        }


                    }
                }
            }
        }

        //hide item IAP
        for (int i = 0; i < iapPackage.Length; i++)
        {
            // Null slots in iapPackage are skipped both here and in InsertIAPPack.
            if (iapPackage[i] != null)
            {
                iapPackage[i].SetActive(false);
            }
        }
    }

    private void InsertIAPPack()
    {
        //Active iap pack
        for (int i = 0; i < iapPackage.Length; i++)
        {
            if (iapPackage[i] != null)
            {
                iapPackage[i].SetActive(true);
            }
        }
    }

    //Display notify
    public void DisplayCharacterGemNotify()
    {
        // The notice clears after one second through Invoke by method name.
        txtCharacterGemNotify.text = "So sorry! Gem is not enought";
        Invoke("EndDisplayCharacterGemNotify", 1f);
    }

    public void EndDisplayCharacterGemNotify()
    {
        txtCharacterGemNotify.text = " ";
    }

    private void OnDestroy()
    {
        ButtonShopTab.EventTab -= InsertItem;
    }

    //Display Gem Collect
    public void DisplayGemCollected()
    {
        // The player's coin value is what the shop shows as gems.
        txtGemCollected.text = PlayerBaseManager.Instance.playerInfo.coin.ToString();
    }
}
