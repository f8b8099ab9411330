/*
 * Coin pack store item with a coin amount. Its Buy shows the shared loading popup and logs the
 * platform product id.
 */
using System;

using UnityEngine;

[Serializable]
public class StoreItemCoin : StoreItem
{
    public float CoinsAmount;

    public override void Buy(Action onSuccess, Action onFailed)
    {
        Logger.Log("Buy() BEGIN");
        Logger.Log("CommonUI.Instance.ShowLoading();");
        CommonUI.Instance.ShowLoading();

        Logger.Log("Purchaser.Instance.BuyProductID(GameCenterId.GetIdForPlatform(),");
        Logger.Log(GameCenterId.GetIdForPlatform());

        Logger.Log("Buy() END");
    }
}
