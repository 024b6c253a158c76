using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The coin store dialog, opened from the coin counter (PlayerCoins). It lists the coin packages
/// that CoinStoreItem pays out, each named by its StoreTemplate key and bought through
/// WJUtils.InAppPurchase; the coins are granted by the item in the purchase callback, which
/// comes only for a paid purchase. Built as the Store is, with no prefab.
/// </summary>
public class CoinStore : PopupBoxBase
{
    public static readonly string[] PackageKeys = { "Package_0", "Package_1" };

    public List<CoinStoreItem> StoreItems = new List<CoinStoreItem>();

    public static void ShowDialog()
    {
        CoinStore store = Store.CreatePanel("CoinStore").AddComponent<CoinStore>();
        store.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // The items register themselves in StoreItems when they start.
        for (int i = 0; i < PackageKeys.Length; i++)
        {
            GameObject item = Store.AddButton(gameObject, PackageKeys[i], Store.ItemPosition(i, PackageKeys.Length)).gameObject;
            NGUITools.AddChild<UILabel>(item).name = "Price";
            item.AddComponent<CoinStoreItem>();
        }

        Store.AddButton(gameObject, "Close", Store.ClosePosition(PackageKeys.Length)).onClick.Add(new EventDelegate(this, "OnClickClose"));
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
