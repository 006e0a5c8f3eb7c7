/*
 * Shop entry for a gem pack. It shows its amount and dollar price on start. On purchase it
 * refreshes the shop's gem display and plays the button sound, without changing any balance
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class ItemIAP : MonoBehaviour
{
    SoundEffectManager soundEffectConstructor;
    ShopContainer shopContainerConstructor;

    public float numberOfPack;
    public float numberOfPrice;

    public Image iconOfPack;

    public Text txtDisplayNumber;
    public Text txtDisplayPrice;

    private void Start()
    {
        // The singletons are cached in Start, so PurchesPack relies on Start having run.
        soundEffectConstructor = SoundEffectManager.Instance;
        shopContainerConstructor = ShopContainer.Instance;

        txtDisplayNumber.text = numberOfPack.ToString();
        // A price of 4.99 displays as "4.99$".
        txtDisplayPrice.text = numberOfPrice + "$";
    }

    public void PurchesPack()
    {
        shopContainerConstructor.DisplayGemCollected();
        soundEffectConstructor.PlaySoundEffect(SingletonSoundEffect.ButtonEvent,0,0.5f);
    }
}
