using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollLayer : MonoBehaviour
{
    #region Common
    public string ScrollItemPrefabPath = string.Empty;
    public string ScrollItemType = string.Empty;
    public Vector3 ItemOffset = Vector3.zero;
    public float ItemSpace;
    public Vector2 ItemDragValue = Vector2.zero;

    //score move minDistance
    [Tooltip("Min move distance")]
    public float moveMinDistance = 10f;

    public delegate string QueryScrollItemKeyByType(string typeKey);
    public event QueryScrollItemKeyByType OnQueryItem;

    public delegate int QueryCurValue();
    public event QueryCurValue OnQueryLevel;

    public ScrollItem.EventNormal OnItemTouchBegin;
    public ScrollItem.EventNormal OnItemTouchEnd;
    public ScrollItem.EventNormal OnItemClick;
    public ScrollItem.EventNormal OnItemDragOut;
    public ScrollItem.EventMoving OnItemDraMove;
    public ScrollItem.EventCollision OnItemMoveEnd;
    public ScrollItem.EventNormal OnItemBack;

    protected List<ScrollItem> mScrollItems;
    protected int mNewItemIndex;

    protected bool enable=true;
    public bool Enabled {
        get { return enable; }
        set
        {
            enable = value;
            foreach (var item in mScrollItems)
            {
                BoxCollider col = item.mIcon.GetComponent<BoxCollider>();
                col.enabled = enable;
                UIScrollView scrollView = WJUtils.FindComponent<UIScrollView>(gameObject, "ItemsList");
                if (scrollView)
                {
                    scrollView.enabled = enable;

                }
                else
                {
                    Debug.LogError("No Drag Component");
                }
            }
        }
    }

    //play the getfree particle of lock item
    protected string mPlayGetFreeKey = string.Empty;
    #endregion

    #region Init Items
    private void Awake()
    {
        InitItems();
        InvokeRepeating("RefreshCurScrollList", 1, 1);

        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
        Store.OnHide += OnNotityStoreClose;
    }

    private void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        Store.OnHide -= OnNotityStoreClose;
    }

    public List<ScrollItem> GetScrollItems { get { return mScrollItems; } }

    protected void InitItems()
    {
        Dictionary<string, ScrollItemTemplate> dic = ScrollItemTemplate.Dic();
        GameObject parent = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "ItemsList");
        Vector3 direction = Vector3.zero;
        UIScrollView scrollView = parent.GetComponent<UIScrollView>();
        if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            direction = Vector3.right;
        }
        else
        {
            direction = Vector3.down;
        }

        mScrollItems = new List<ScrollItem>();
        int i = 0;

        foreach (var item in dic)
        {
            if (item.Value.Type == ScrollItemType)
            {
                ScrollItem scrollItem = ScrollItem.Generate(ScrollItemPrefabPath, item.Key, parent.transform, ItemOffset + i * direction * ItemSpace, ItemDragValue);
                scrollItem.OnTouchBegin += (ScrollItem _item) =>
                    {
                        if (OnItemTouchBegin != null)
                        {
                            OnItemTouchBegin(_item);
                        }
                    };

                scrollItem.OnTouchEnd += (ScrollItem _item) =>
                    {
                        if (OnItemTouchEnd != null)
                        {
                            OnItemTouchEnd(_item);
                        }
                    };

                scrollItem.OnClick += (ScrollItem _item) =>
                    {
                        if (OnItemClick != null)
                        {
                            OnItemClick(_item);
                            RefreshCurScrollList();
                        }
                    };
                scrollItem.OnDragOut += (ScrollItem _item) =>
                    {
                        if (OnItemDragOut != null)
                        {
                            OnItemDragOut(_item);
                            RefreshCurScrollList();
                        }
                    };
                scrollItem.OnMoving += (ScrollItem _item, Vector3 _collisionPos) =>
                    {
                        if (OnItemDraMove != null)
                        {
                            OnItemDraMove(_item, _collisionPos);
                        }
                    };
                scrollItem.OnMoveEnd += (ScrollItem _item, Vector3 _collisionPos) =>
                    {
                        if (OnItemMoveEnd != null)
                        {
                            return OnItemMoveEnd(_item, _collisionPos);
                        }
                        return false;
                    };
                scrollItem.OnReturnBack += (ScrollItem _item) =>
                    {
                        if (OnItemBack != null)
                        {
                            OnItemBack(_item);
                        }
                    };

                scrollItem.index = i;
                scrollItem.moveMinDistance = moveMinDistance;
                mScrollItems.Add(scrollItem);
                i++;
            }
        }

        ResetItemState();

        mNewItemIndex = 0;
        for (int ii = 0; ii < mScrollItems.Count; ii++)
        {
            if (mScrollItems[ii].CurState == ScrollItem.State.New)
            {
                mNewItemIndex++;
                break;
            }
        }
    }

    protected void ResetItemState()
    {
        string curSelectKey = string.Empty;
        if (OnQueryItem != null)
        {
            curSelectKey = OnQueryItem(ScrollItemType);
        }

        for (int ii = 0; ii < mScrollItems.Count; ii++)
        {
            if (mScrollItems[ii].Template == null)
            {
                Debug.LogWarning("Templete null plz fix it");
                return;
            }
            if (mScrollItems[ii].Template.key == curSelectKey)
            {
                mScrollItems[ii].CurState = ScrollItem.State.Selected;
                SetIsNewSign(mScrollItems[ii].Template.key, false);
                continue;
            }

            //lock state
            bool isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem(mScrollItems[ii].Template.LockType).IapId, StoreTemplate.Tem("GetAll").IapId);
            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved() && mScrollItems[ii].Template.IsLocked && !isPurchased)
            {
                if (!mScrollItems[ii].Template.CanGetFree || !WJUtils.IsGetFreeUnlocked(mScrollItems[ii].GetFreeKey))
                {
                    if (mScrollItems[ii].Template.CanGetFree && WJUtils.IsGetFreeRewardVideoReady(true))
                    {
                        mScrollItems[ii].CurState = ScrollItem.State.GetFree;
                        SetIsNewSign(mScrollItems[ii].Template.key, true);
                        continue;
                    }

                    mScrollItems[ii].CurState = ScrollItem.State.Locked;
                    SetIsNewSign(mScrollItems[ii].Template.key, true);
                    continue;
                }
            }

            //coin purchase state
            bool isPurchasedByCoin = Singleton<GameProgressData>.Instance.IsPurchasedByCoin(mScrollItems[ii].Template.key);
            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved())
            {
                if (mScrollItems[ii].Template.Costed != 0 && !mScrollItems[ii].Template.IsLocked && !isPurchasedByCoin)
                {
                    mScrollItems[ii].CurState = ScrollItem.State.Costed;
                    continue;
                }
            }
            else if (mScrollItems[ii].Template.Costed != 0 && !isPurchasedByCoin)
            {
                mScrollItems[ii].CurState = ScrollItem.State.Costed;
                continue;
            }


            //level state
            if (mScrollItems[ii].Template.LevelCondition != string.Empty && OnQueryLevel != null)
            {
                string levelCondition = mScrollItems[ii].Template.LevelCondition;
                int curLevel = OnQueryLevel();
                if (curLevel < int.Parse(levelCondition))
                {
                    mScrollItems[ii].CurState = ScrollItem.State.LevelLimit;
                    SetIsNewSign(mScrollItems[ii].Template.key, true);
                    continue;
                }
            }


            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved() && mScrollItems[ii].Template.IsLocked)
            {
                ScrollItem.State oldState = mScrollItems[ii].CurState;
                if (IsNewSign(mScrollItems[ii].Template.key))
                {
                    if (isPurchased)
                    {
                        mScrollItems[ii].isLockState = false;
                    }
                    mScrollItems[ii].CurState = ScrollItem.State.New;
                    if (oldState == ScrollItem.State.GetFree)
                    {
                        if (mScrollItems[ii].GetFreeKey != mPlayGetFreeKey)
                        {
                            continue;
                        }
                        mPlayGetFreeKey = string.Empty;

                        mScrollItems[ii].isLockState = false;
                        mScrollItems[ii].CurState = ScrollItem.State.New;
                        if (!Common.IsPlaySoundEffect("Common:002"))
                        {
                            Common.PlaySoundEffect("Common:002");
                        }
                        Common.ShowParticles("Particles/communal/unlock", mScrollItems[ii].mIcon.gameObject, true, false);
                    }
                }
                else
                {
                    if (!mScrollItems[ii].canMultipleChoice || mScrollItems[ii].CurState != ScrollItem.State.Selected)
                    {
                        mScrollItems[ii].CurState = ScrollItem.State.Normal;
                    }
                }
                continue;
            }

            //coin purchase state
            if (mScrollItems[ii].Template.Costed != 0 && isPurchasedByCoin)
            {
                if (!mScrollItems[ii].canMultipleChoice || mScrollItems[ii].CurState != ScrollItem.State.Selected)
                {
                    mScrollItems[ii].CurState = ScrollItem.State.Normal;
                }
                continue;
            }


            //new state
            if (mScrollItems[ii].Template.LevelCondition != string.Empty && IsNewSign(mScrollItems[ii].Template.key))
            {
                mScrollItems[ii].CurState = ScrollItem.State.New;
                continue;
            }

            //normal state
            if (!mScrollItems[ii].canMultipleChoice || mScrollItems[ii].CurState != ScrollItem.State.Selected)
            {
                mScrollItems[ii].CurState = ScrollItem.State.Normal;
            }
        }
    }

    public bool IsNewSign(string key)
    {
        int isNew = PlayerPrefs.GetInt("IsNewSign_" + key, 1);
        return isNew == 0 ? false : true;
    }

    public void SetIsNewSign(string key, bool isNew)
    {
        PlayerPrefs.SetInt("IsNewSign_" + key, isNew == true ? 1 : 0);
        PlayerPrefs.Save();
    }

    protected void OnNotityPurchased()
    {
        RefreshCurScrollList();
    }

    protected void OnNotityStoreClose()
    {
    }

    protected void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
        //pass key to choose who can enter another state
        mPlayGetFreeKey = getFreeLockKey;

        RefreshCurScrollList();
    }
    #endregion

    #region others
    public void RefreshCurScrollList()
    {
        ResetItemState();
    }

    public void MoveComplete()
    {
        UIScrollView scrollView = WJUtils.FindComponent<UIScrollView>(gameObject, "ItemsList");
        WJNGUITools.ScrollViewAutoScroll(scrollView, 3f, 0f);
    }
    #endregion
}
