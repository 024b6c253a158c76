/*
 * Builds, for each tab found under the child named Types, a list of RankItem rows from the
 * RankItemTemplate dictionary, laid out one ItemSpace apart inside the tab's target page. Clicking
 * a tab activates its page the first time and reports the new type through OnTypeChange.
 * InsertScrollItem and RemoveScrollItem shift the neighbouring rows by one slot, create or destroy
 * a row and update the list, so list index and slot position stay aligned. RankDialog drives these
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RankScrollContainer : MonoBehaviour
{
    public delegate void BtnTypeEvent(string typeString);
    public BtnTypeEvent OnTypeChange = null;

    protected Dictionary<string, ScrollCheckBox> mLocationCheckBoxes = null;
    protected Dictionary<string, List<RankItem>> mLocationScrollItems = null;
    protected UIScrollView mTypesScrollView = null;

    public string ScrollItemPrefabPath = string.Empty;
    public Vector3 ItemOffset = Vector3.zero;
    public float ItemSpace = 0;
    
    protected string mCurItemType = string.Empty;
    protected string mNewCheckBoxKey = string.Empty;
    protected int mNewCheckBoxIndex = 0;
    protected int mNewItemIndex = 0;
    protected string mPlayGetFreeKey = string.Empty;

    public string CurItemType
    {
        get { return mCurItemType; }
        set { mCurItemType = value; }
    }

    public Dictionary<string, List<RankItem>> LocationScrollItems
    {
        get { return mLocationScrollItems; }
    }

    /// <summary>
    /// Order matters: InitItems reads mTypesScrollView and iterates over the tabs that
    /// InitCheckBoxes collects.
    /// </summary>
    void Awake()
    {
        InitTypesScrollView();
        InitCheckBoxes();
        InitItems();
    }

    void OnDestroy()
    {
    }

    protected void InitCheckBoxes()
    {
        mLocationCheckBoxes = new Dictionary<string, ScrollCheckBox>();
        GameObject typesGameObj = WJUtils.FindGameObjectByName(gameObject, "Types");
        int count = typesGameObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            ScrollCheckBox checkBox = typesGameObj.transform.GetChild(i).GetComponent<ScrollCheckBox>();
            if (checkBox != null)
            {
                // Keys come from each tab's ScrollItemKey; a duplicate key makes Dictionary.Add
                // throw.
                mLocationCheckBoxes.Add(checkBox.ScrollItemKey, checkBox);
                //Init target page status
                checkBox.TargetPage.GetComponent<UIPanel>().alpha = 0;
                checkBox.TargetPage.SetActive(false);
                UIScrollView tempScrollView = checkBox.TargetPage.GetComponent<UIScrollView>();
                if (tempScrollView != null)
                {
                    tempScrollView.Press(false);
                }
                checkBox.OnClick += new ScrollCheckBox.EventScrollCheckBox(OnClickTypeBtn);
            }
        }
    }

    protected void InitTypesScrollView()
    {
        mTypesScrollView = WJUtils.FindComponent<UIScrollView>(gameObject, "Types");
    }

    protected void InitItems()
    {
        Dictionary<string, RankItemTemplate> rankItemDic = RankItemTemplate.Dic();
        Vector3 itemOffset = Vector3.zero;
        // The layout direction follows the Types scroll view: right for horizontal, down
        // otherwise.
        if (mTypesScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            itemOffset = Vector3.right;
        }
        else
        {
            itemOffset = Vector3.down;
        }

        mLocationScrollItems = new Dictionary<string, List<RankItem>>();
        foreach (KeyValuePair<string, ScrollCheckBox> pair in mLocationCheckBoxes)
        {
            List<RankItem> tempItems = new List<RankItem>();
            int index = 0;
            foreach (KeyValuePair<string, RankItemTemplate> itemPair in rankItemDic)
            {
                // A template joins the tab whose key equals its Type, in the dictionary's
                // enumeration order. Example: with ItemOffset zero and ItemSpace 100 in a vertical
                // list, the third match sits at (0, -200).
                if (itemPair.Value.Type == pair.Key)
                {
                    RankItem scrollItem = RankItem.Generate(ScrollItemPrefabPath, itemPair.Key, pair.Value.TargetPage.transform, ItemOffset + index * itemOffset * ItemSpace);
                    tempItems.Add(scrollItem);
                    ++index;
                }
            }
            mLocationScrollItems.Add(pair.Key, tempItems);
        }

        // Cleared so the first tab click is not mistaken for a click on the current tab.
        mCurItemType = string.Empty;
    }

    protected void InitDressType()
    {
        // Selects the first tab; First throws if there are no tabs.
        string itemTypeStr = mLocationCheckBoxes.Keys.First();
        SetItemType(itemTypeStr);
    }

    protected void OnClickTypeBtn(ScrollCheckBox sender)
    {
        // Clicking the current tab does nothing.
        if (mCurItemType == sender.ScrollItemKey)
        {
            return;
        }
        if (!sender.IsSelected)
        {
            Common.PlaySoundEffect("Common:006");
        }
        // IsChoosed marks pages that have already been opened, so activation and the auto-scroll
        // happen only the first time.
        if (!sender.IsSelected && !sender.IsChoosed)
        {
            UIScrollView scrollView = sender.TargetPage.GetComponent<UIScrollView>();
            sender.TargetPage.SetActive(true);
            WJNGUITools.ScrollViewAutoScroll(scrollView, 3, 0);
            sender.IsChoosed = true;
        }
        mCurItemType = sender.ScrollItemKey;

        if (OnTypeChange != null)
        {
            OnTypeChange(mCurItemType);
        }
    }

    protected void SetItemType(string itemTypeStr)
    {
        OnClickTypeBtn(mLocationCheckBoxes[itemTypeStr]);
        mLocationCheckBoxes[itemTypeStr].IsSelected = true;
    }

    /// <summary>
    /// This lookup and GetScrollCheckBoxByType throw KeyNotFoundException for a type with no tab.
    /// </summary>
    public List<RankItem> GetScrollItems(string itemType)
    {
        return mLocationScrollItems[itemType];
    }

    public ScrollCheckBox GetScrollCheckBoxByType(string itemType)
    {
        return mLocationCheckBoxes[itemType];
    }

    public RankItem InsertScrollItem(string itemType, string key, int insertIndex)
    {
        Vector3 itemOffset = Vector3.zero;
        if (mTypesScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            itemOffset = Vector3.right;
        }
        else
        {
            itemOffset = Vector3.down;
        }

        //Move
        List<RankItem> tempItems = mLocationScrollItems[itemType];
        // Rows from insertIndex on move one slot further to free the slot; an insertIndex equal to
        // Count appends. Example: inserting at 2 into four rows moves rows 2 and 3 to slots 3 and
        // 4.
        for (int i = insertIndex; i < tempItems.Count; i++)
        {
            tempItems[i].transform.localPosition = ItemOffset + (i + 1) * itemOffset * ItemSpace;
        }

        //Insert
        RankItem scrollItem = RankItem.Generate(ScrollItemPrefabPath, key, mLocationCheckBoxes[itemType].TargetPage.transform, ItemOffset + insertIndex * itemOffset * ItemSpace);
        // Sibling order is set to match the list slot, which RankItem uses for its rank number.
        scrollItem.transform.SetSiblingIndex(insertIndex);
        mLocationScrollItems[itemType].Insert(insertIndex, scrollItem);

        return scrollItem;
    }

    public void RemoveScrollItem(string itemType, int removeIndex)
    {
        RankItem scrollItem = mLocationScrollItems[itemType][removeIndex];
        // Destroy takes effect after the frame; the list entry is removed only after the later
        // rows have been repositioned.
        GameObject.Destroy(scrollItem.gameObject);

        Vector3 itemOffset = Vector3.zero;
        if (mTypesScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            itemOffset = Vector3.right;
        }
        else
        {
            itemOffset = Vector3.down;
        }

        //Move
        List<RankItem> tempItems = mLocationScrollItems[itemType];
        int secondIndex = removeIndex + 1;
        // Each later row moves up one slot; i - 1 is its index once the removal is done.
        for (int i = secondIndex; i < tempItems.Count; i++)
        {
            tempItems[i].transform.localPosition = ItemOffset + (i -1) * itemOffset * ItemSpace;
        }


        //Remove
        mLocationScrollItems[itemType].RemoveAt(removeIndex);
    }
}
