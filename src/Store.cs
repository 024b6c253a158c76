using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-app store dialog (prefab "UI/Common/Prefabs/Store"). The main store lists every product
/// of StoreType, a mini store the one product that a lock asks for. Each product is a StoreItem
/// named by its StoreTemplate key: it shows the price or the bought mark and buys through
/// WJUtils.InAppPurchase, whose callback comes only for a paid purchase and reaches
/// OnNotifyIapCallback. That redraws the items and raises OnStorePurchasedCallback; closing the
/// store raises OnHide.
/// </summary>
public class Store : PopupBoxBase
{
    /// <summary>
    /// The products of the store, each named as its StoreTemplate key.
    /// </summary>
    public enum StoreType
    {
        GetAll,
        NoAds,
        Spa,
        TakePhotos,
        CleanHouse,
        HorseDress,
        HorseFood,
        PrincessDress,
    }

    public static event ED_Void OnStorePurchasedCallback;
    public static event ED_Void OnHide;

    public List<StoreItem> StoreItems = new List<StoreItem>();

    public static void ShowMainStore()
    {
        Popup((StoreType[])Enum.GetValues(typeof(StoreType)));
    }

    public static void ShowMiniStore(StoreType storeType)
    {
        Popup(new StoreType[] { storeType });
    }

    protected static void Popup(StoreType[] storeTypes)
    {
        GameObject dialog = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Common/Prefabs/Store") as GameObject);

        // The items not asked for are hidden before they start, so they never join StoreItems.
        foreach (StoreType storeType in Enum.GetValues(typeof(StoreType)))
        {
            dialog.FindGameObjectByName(storeType.ToString()).SetActive(Array.IndexOf(storeTypes, storeType) >= 0);
        }

        dialog.GetComponent<Store>().Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // The items register themselves in StoreItems when they start.
        gameObject.FindComponent<UIButton>("Close").onClick.Add(new EventDelegate(this, "OnClickClose"));
    }

    /// <summary>
    /// Called back by an item once its product is paid for.
    /// </summary>
    public void OnNotifyIapCallback(int callbackTag, string callbackValue)
    {
        // Buying everything shows every item bought, so all are redrawn.
        foreach (StoreItem item in StoreItems)
        {
            item.Dirty();
        }

        if (OnStorePurchasedCallback != null)
        {
            OnStorePurchasedCallback();
        }
    }

    protected void OnClickClose()
    {
        Hide(delegate ()
        {
            if (OnHide != null)
            {
                OnHide();
            }
        }, true);
    }
}
