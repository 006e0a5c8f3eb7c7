using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Displays the pack amount and price; purchasing only refreshes the gem text and plays a sound.
/// </summary>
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
        // Both components must be on this same GameObject, or PurchesPack fails with a null
        // reference.
        soundEffectConstructor = this.gameObject.GetComponent<SoundEffectManager>();
        shopContainerConstructor = this.gameObject.GetComponent<ShopContainer>();

        txtDisplayNumber.text = numberOfPack.ToString();
        // Numbers print unformatted; a price of 0.99 shows as "0.99$".
        txtDisplayPrice.text = numberOfPrice + "$";
    }

    public void PurchesPack()
    {
        shopContainerConstructor.DisplayGemCollected();
        soundEffectConstructor.PlaySoundEffect(4,0,0.5f);
    }
}
