using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin store dialog (prefab "UI/Utils/CoinStore"), opened from the coin counter (PlayerCoins).
/// It lists the coin packages that CoinStoreItem pays out, each named by its StoreTemplate key and
/// bought through WJUtils.InAppPurchase; the coins are granted by the item in the purchase
/// callback, which comes only for a paid purchase.
/// </summary>
public class CoinStore : PopupBoxBase
{
    public List<CoinStoreItem> StoreItems = new List<CoinStoreItem>();

    public static void ShowDialog()
    {
        GameObject dialog = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Utils/CoinStore") as GameObject);
        dialog.GetComponent<CoinStore>().Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // The items register themselves in StoreItems when they start.
        gameObject.FindComponent<UIButton>("Close").onClick.Add(new EventDelegate(this, "OnClickClose"));
    }

    /// <summary>
    /// Called back by an item once its package is paid for.
    /// </summary>
    public void OnNotifyIapCallback(int callbackTag, string callbackValue)
    {
        foreach (CoinStoreItem item in StoreItems)
        {
            item.Dirty();
        }
    }

    protected void OnClickClose()
    {
        Hide(null, true);
    }
}
