using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// List with one tab per item type: the tabs are the ScrollCheckBoxes under "Types", and each
/// tab's TargetPage holds the ScrollLayer of that type. Only the chosen type's page is shown. The
/// layers' item events come out of the container's OnItem* events, and OnQueryItem, the page's
/// answer to which key of a type is worn, goes to every layer.
/// </summary>
public class ScrollContainer : MonoBehaviour
{
    public delegate void BtnTypeEvent(string typeString);
    public event BtnTypeEvent OnTypeChange;

    public delegate string QueryScrollItemKeyByType(string typeKey);
    public event QueryScrollItemKeyByType OnQueryItem;

    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;

    protected Dictionary<string, ScrollCheckBox> mCheckBoxes = null;
    protected Dictionary<string, ScrollLayer> mLayers = null;
    protected string mCurItemType = string.Empty;

    public string CurItemType
    {
        get { return mCurItemType; }
    }

    void Awake()
    {
        mLayers = new Dictionary<string, ScrollLayer>();
        foreach (ScrollLayer layer in GetComponentsInChildren<ScrollLayer>(true))
        {
            mLayers.Add(layer.ScrollItemType, layer);
            layer.OnQueryItem += QueryItem;
            layer.OnItemTouchBegin += (ScrollItem item) => { if (OnItemTouchBegin != null) OnItemTouchBegin(item); };
            layer.OnItemTouchEnd += (ScrollItem item) => { if (OnItemTouchEnd != null) OnItemTouchEnd(item); };
            layer.OnItemClick += (ScrollItem item) => { if (OnItemClick != null) OnItemClick(item); };
            layer.OnItemDragOut += (ScrollItem item) => { if (OnItemDragOut != null) OnItemDragOut(item); };
        }

        mCheckBoxes = new Dictionary<string, ScrollCheckBox>();
        foreach (ScrollCheckBox checkBox in WJUtils.FindGameObjectByName(gameObject, "Types").GetComponentsInChildren<ScrollCheckBox>(true))
        {
            mCheckBoxes.Add(checkBox.ScrollItemKey, checkBox);
            checkBox.IsSelected = false;
            checkBox.TargetPage.SetActive(false);
            checkBox.OnClick += OnClickTypeBtn;
        }

        // The first tab is open from the start, even while the owner keeps the container disabled;
        // its items scroll by once the owner has slid the container in and calls MoveComplete.
        ScrollCheckBox first = mCheckBoxes.Values.First();
        first.IsChoosed = true;
        OnClickTypeBtn(first);
    }

    protected string QueryItem(string typeKey)
    {
        return OnQueryItem != null ? OnQueryItem(typeKey) : string.Empty;
    }

    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        if (mCurItemType == sender.ScrollItemKey)
        {
            return;
        }
        if (mCurItemType != string.Empty)
        {
            Common.PlaySoundEffect("Common:006");
            mCheckBoxes[mCurItemType].IsSelected = false;
            mCheckBoxes[mCurItemType].TargetPage.SetActive(false);
        }
        mCurItemType = sender.ScrollItemKey;
        sender.IsSelected = true;
        sender.TargetPage.SetActive(true);
        // A page's items scroll by once, the first time it is opened.
        if (!sender.IsChoosed)
        {
            sender.IsChoosed = true;
            MoveComplete();
        }

        if (OnTypeChange != null)
        {
            OnTypeChange(mCurItemType);
        }
    }

    public void RefreshCurScrollList()
    {
        mLayers[mCurItemType].RefreshCurScrollList();
    }

    /// <summary>
    /// Called once the container has slid into place: the open page's items scroll by.
    /// </summary>
    public void MoveComplete()
    {
        mLayers[mCurItemType].MoveComplete();
    }
}
