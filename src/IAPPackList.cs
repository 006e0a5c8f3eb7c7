/*
 * Serializable inspector row for a purchasable pack: its amount, price and icon. ShopContainer
 * holds these in iapPack.
 */
using UnityEngine;
[System.Serializable]
public class IAPPackList
{
    public float numberOfPack;
    public float numberOfPrice;

    public Sprite iconOfPack;
}
