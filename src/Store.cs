using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-app store dialog. The main store lists every product of StoreType, a mini store the one
/// product that a lock asks for. Each product is a StoreItem named by its StoreTemplate key: it
/// shows the price or the bought mark and buys through WJUtils.InAppPurchase, whose callback comes
/// only for a paid purchase and reaches OnNotifyIapCallback. That redraws the items and raises
/// OnStorePurchasedCallback; closing the store raises OnHide. No prefab of the store is shipped, so
/// the dialog is built here: a panel, a backdrop, the items and a Close button.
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

    public const int DialogDepth = 100;
    public const int ItemSpacing = 220;
    public const int ItemsPerRow = 4;

    public static event ED_Void OnStorePurchasedCallback;
    public static event ED_Void OnHide;

    public List<StoreItem> StoreItems = new List<StoreItem>();

    protected StoreType[] mStoreTypes;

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
        Store store = CreatePanel("Store").AddComponent<Store>();
        store.mStoreTypes = storeTypes;
        store.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // The items register themselves in StoreItems when they start.
        for (int i = 0; i < mStoreTypes.Length; i++)
        {
            GameObject item = AddButton(gameObject, mStoreTypes[i].ToString(), ItemPosition(i, mStoreTypes.Length)).gameObject;
            NGUITools.AddChild<UILabel>(item).name = "Price";
            NGUITools.AddChild<UISprite>(item).name = "Purchased";
            item.AddComponent<StoreItem>();
        }

        AddButton(gameObject, "Close", ClosePosition(mStoreTypes.Length)).onClick.Add(new EventDelegate(this, "OnClickClose"));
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

    #region Dialog view
    /// <summary>
    /// A store dialog's panel under the UI Root, with a full-screen backdrop under its items that
    /// keeps touches off the page behind it.
    /// </summary>
    public static GameObject CreatePanel(string name)
    {
        UIPanel panel = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
        panel.name = name;
        panel.depth = DialogDepth;

        UIWidget backdrop = NGUITools.AddChild<UIWidget>(panel.gameObject);
        backdrop.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);

        return panel.gameObject;
    }

    /// <summary>
    /// A button of the dialog: a sprite with a collider of its size, above the backdrop.
    /// </summary>
    public static UIButton AddButton(GameObject parent, string name, Vector3 localPosition)
    {
        UISprite sprite = NGUITools.AddChild<UISprite>(parent);
        sprite.name = name;
        sprite.depth = 1;
        sprite.transform.localPosition = localPosition;
        sprite.gameObject.AddComponent<BoxCollider>().size = new Vector3(sprite.width, sprite.height);

        return sprite.gameObject.AddComponent<UIButton>();
    }

    /// <summary>
    /// Items go in centred rows of ItemsPerRow.
    /// </summary>
    public static Vector3 ItemPosition(int index, int count)
    {
        int columns = Mathf.Min(count, ItemsPerRow);
        return new Vector3((index % ItemsPerRow - (columns - 1) / 2f) * ItemSpacing, -(index / ItemsPerRow) * ItemSpacing, 0);
    }

    /// <summary>
    /// The Close button sits above the right end of the first row.
    /// </summary>
    public static Vector3 ClosePosition(int count)
    {
        int columns = Mathf.Min(count, ItemsPerRow);
        return new Vector3((columns / 2f) * ItemSpacing, ItemSpacing, 0);
    }
    #endregion
}
