/*
 * Shows one character entry in a shop and handles clicks on it. Start reads the entry's saved
 * state from CharacterBaseManager and shows the name, the preview icon, and either the price or
 * the equipped marker. A click equips an unlocked character, or unlocks, pays for and equips a
 * locked one when the player's coin or iap balance covers the price. Every instance subscribes to
 * one static event, so each equip makes all entries of the same group update their equipped
 * marker; OnDestroy removes the subscription that Start added.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemCharacter : MonoBehaviour
{
    /// <summary>
    /// Index into charactersGroup and characterCore, and paired with idButton to pick this entry's
    /// character.
    /// </summary>
    public int idCharacterType;
    public int idButton;
    public Image iconEquipted;
    public Image iconOfPrice;
    public Image iconCharacter;
    public Sprite iconGold;
    public Sprite iconIAP;
    public Text statusOfPrice;
    public Text txtCharacterName;
    public GameObject buttonBlocker;

    public delegate void ButtonPurchesCharacterEventControl(int idCharacterType, int idButton);
    /// <summary>
    /// Static, so one invocation reaches the DisplayAfterEquipt handler of every live entry.
    /// </summary>
    public static event ButtonPurchesCharacterEventControl EventButtonPurchesCharacter;

    void Start()
    {
        DisplayInStart();

        EventButtonPurchesCharacter += DisplayAfterEquipt;
    }

    private void DisplayInStart()
    {
        // Runs only when the group has characters and the slot at idButton is not null; otherwise
        // the entry keeps its prefab defaults.
        if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters.Length > 0
           && CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton] != null)
        {
            // Name and preview come from characterCore, while unlock, price and equip state come
            // from characterPref, both indexed the same way.
            txtCharacterName.text = CharacterBaseManager.Instance.
                characterCore[idCharacterType].characters[idButton].characterName;


            if (CharacterBaseManager.Instance.
                characterCore[idCharacterType].characters[idButton].iconPreview != null)
            {
                iconCharacter.sprite = CharacterBaseManager.Instance.
                characterCore[idCharacterType].characters[idButton].iconPreview;
                // Resizes the Image to the sprite's own pixel size.
                iconCharacter.SetNativeSize();
            }

            if (CharacterBaseManager.Instance.characterPref.
                charactersGroup[idCharacterType].characters[idButton].isUnlocked)
            {

                iconOfPrice.color = Color.clear;

                // The equipped or unlocked display is applied only when the group's stored
                // idCharacterType matches this entry's; otherwise only the price icon is hidden.
                if (idCharacterType == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterType)
                {
                    if (idButton == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted)
                    {
                        buttonBlocker.SetActive(true);
                        statusOfPrice.text = " ";
                        iconEquipted.color = Color.white;

                    }
                    else
                    {
                        buttonBlocker.SetActive(false);
                        statusOfPrice.text = "Unlocked";
                        iconEquipted.color = Color.clear;
                    }
                }



            }
            else // when the player didn't have this character
            {
                buttonBlocker.SetActive(false);

                // A locked entry shows the numeric price; its icon is chosen by moneyType, and a
                // type other than Gold or IAP leaves the sprite unchanged.
                statusOfPrice.text = CharacterBaseManager.Instance.
                    characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice.ToString();
                iconOfPrice.color = Color.white;
                iconEquipted.color = Color.clear;

                if (CharacterBaseManager.Instance.characterPref.
                    charactersGroup[idCharacterType].characters[idButton].moneyType == TypeOfPrice.Gold)
                {
                    iconOfPrice.sprite = iconGold;
                }
                if (CharacterBaseManager.Instance.characterPref.
                    charactersGroup[idCharacterType].characters[idButton].moneyType == TypeOfPrice.IAP)
                {
                    iconOfPrice.sprite = iconIAP;
                }
            }
        }
    }

    /// <summary>
    /// Plays the button sound, then either equips or tries to buy, using the same null guard as
    /// DisplayInStart.
    /// </summary>
    public void InteractiveWithButton()
    {
        SoundEffectManager.Instance.PlaySoundEffect(
              SingletonSoundEffect.ButtonEvent,
              0, 0.5f);

        if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters.Length > 0
          && CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton] != null)
        {

            if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked)
            {
                // Stores and saves the equip choice first, then broadcasts so every entry of this
                // group redraws.
                SendIdCharacterEquipted();
                EventButtonPurchesCharacter(idCharacterType, idButton);
            }
            else
            {
                //else the character isn't unlock
                //check the type of cost
                if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType == TypeOfPrice.Gold)
                {
                    // Uses >=, so a coin balance of 500 buys a 500 price and leaves 0.
                    if (PlayerBaseManager.Instance.playerInfo.coin >= CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice)
                    {
                        // Steps run in order: unlock, pay, equip and broadcast, refresh the gem
                        // displays, save the player data, then grant the achievement bonus for the
                        // amount spent, save it, close the notify panel and log the purchase name.
                        CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked = true;
                        PlayerBaseManager.Instance.DecreaseCoin(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                        SendIdCharacterEquipted();
                        EventButtonPurchesCharacter(idCharacterType, idButton);
                        ShopContainer.Instance.DisplayGemCollected();
                        TextFieldGem.Instance.DisplayGemCollected();
                        PlayerBaseManager.Instance.SaveData();
                        iconOfPrice.color = Color.clear;

                        AchievementBaseManager.Instance.
                                  BonusArchievermentGenerousity(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                        AchievementBaseManager.Instance.SaveData();

                        ShopContainer.Instance.EndDisplayCharacterGemNotify();

                        FBManager.Instance.LogBuyItemWithName(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].characterName);
                    }
                    else
                    {
                        // When there is not enough coin, only a notify panel is shown and nothing
                        // changes.
                        ShopContainer.Instance.DisplayCharacterGemNotify();
                    }
                }
                // A separate if, not an else; moneyType is never changed above, so a Gold purchase
                // can't also enter this branch.
                if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].moneyType == TypeOfPrice.IAP)
                {
                    //IAP

                    if (PlayerBaseManager.Instance.playerInfo.iap >= CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice)
                    {
                        // This path skips the display refresh, achievement and logging steps of
                        // the Gold path, and does nothing when the iap balance is short.
                        CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked = true;
                        PlayerBaseManager.Instance.DecreaseIAP(CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].numberOfPrice);
                        SendIdCharacterEquipted();
                        EventButtonPurchesCharacter(idCharacterType, idButton);
                        PlayerBaseManager.Instance.SaveData();
                        iconOfPrice.color = Color.clear;

                    }
                }
            }
        } //check null
    }

    /// <summary>
    /// Writes idButton as the group's equipped index only when the ids match, but saves character
    /// data either way, then plays a second button sound.
    /// </summary>
    private void SendIdCharacterEquipted()
    {
        if (idCharacterType == CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterType)
        {
            CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].idCharacterEquipted = idButton;
        }

        CharacterBaseManager.Instance.SaveData();

        SoundEffectManager.Instance.PlaySoundEffect(
           SingletonSoundEffect.ButtonEvent, 0, 0.2f);
    }

    /// <summary>
    /// Ignores other groups and locked entries. With buttons 0 and 2 of group 1 unlocked and event
    /// (1, 2), entry 2 shows the equipped marker, entry 0 reverts to "Unlocked", and a locked entry
    /// 1 keeps its price.
    /// </summary>
    private void DisplayAfterEquipt(int idCharacterTypeParam, int idButtonParam)
    {
        //if its is unlock

        if (CharacterBaseManager.Instance.characterPref.charactersGroup[idCharacterType].characters[idButton].isUnlocked &&
            idCharacterTypeParam == idCharacterType)
        {


            if (idButtonParam == idButton)
            {
                buttonBlocker.SetActive(true);
                statusOfPrice.text = " ";
                iconEquipted.color = Color.white;

            }
            else
            {
                buttonBlocker.SetActive(false);
                statusOfPrice.text = "Unlocked";
                iconEquipted.color = Color.clear;

            }
        }
    }

    void OnDestroy()
    {
        // Without this, the static event would keep calling the handler of a destroyed entry.
        EventButtonPurchesCharacter -= DisplayAfterEquipt;
    }


}
