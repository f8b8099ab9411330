/*
 * Store entry data set in the inspector. IsBought checks whether Id is in the saved Purchases
 * list, and the base Buy only plays the purchase sound.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StoreItem
{
    public string Id;
    public Sprite Icon;
    public string Title;
    public string Description;
    public Currencies Currency;
    public float Price;
    public bool IsConsumable;
    public GameCenterId GameCenterId;

    public bool IsBought
    {
        get
        {
            return PlayerStatistic.Instance.Data.Purchases.Exists(p => p == Id);
        }
    }

    public enum Currencies
    {
        TOKENS,
        CASH
    }

    public virtual void Buy(Action onSuccess, Action onFaile)
    {
        AudioEffectsController.Instance.PlayPurchaseEffect();
    }
}
