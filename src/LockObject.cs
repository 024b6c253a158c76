/*
 * Places a tappable lock over content that opens through a store purchase or a reward-video "get
 * free" key. Start adds a DragObject, and its touch-begin, move and touch-end events all end in
 * Trigger. Trigger runs the custom OnTrigger, plays the reward video or opens a store, depending
 * on mCurState. Dirty is called every two seconds and on purchase or video-close notifications.
 * The OnDoRefresh override works out whether the lock is paid for, shows the matching overlay and
 * destroys the object once unlocked.
 */
using UnityEngine;

public class LockObject : DirtyObject
{
    /// <summary>
    /// mCurState starts at Unlocked, the first value, so before the first refresh Trigger does
    /// nothing unless OnTrigger is set.
    /// </summary>
    public enum State
    {
        Unlocked,
        WaitUnLock,
        WaitGetFree,
    }

    /// <summary>
    /// None turns off swipe triggering in OnObjMoving.
    /// </summary>
    public enum TriggerDirection
    {
        None,
        Left,
        Right,
        Up,
    }

    /// <summary>
    /// Only Touch is checked by name: it fires on touch begin, and any other mode relies on release
    /// or swipe.
    /// </summary>
    public enum TriggerMode
    {
        Touch,
        TouchUp,
    }

    /// <summary>
    /// When assigned, it replaces the built-in video and store behaviour in Trigger.
    /// </summary>
    public ED_Void OnTrigger;
    /// <summary>
    /// Compared with the swipe distance after WJUtils.Pixel2Ngui conversion: with 100, a Left lock
    /// fires once delta2.x drops below -100.
    /// </summary>
    public float TForce = 100;
    public bool NeedGetFree = true;
    public string GetFreeKey = string.Empty;
    public Store.StoreType LockType;
    public LockObject.TriggerMode TMode;
    public LockObject.TriggerDirection TDirection;
    public GameObject GetFreeObj;
    public GameObject LockObj;
    public bool AutoDestroy;

    protected DragObject mDragObject;
    protected LockObject.State mCurState;
    protected bool mIsMoved = false;
    protected Vector2 mTouchPos = Vector2.zero;
    /// <summary>
    /// Keeps the first refresh silent, so content that is already unlocked disappears without sound
    /// or particles when the scene opens.
    /// </summary>
    protected bool mIsFirstDo = true;

    void Start()
    {
        // The DragObject only supplies touch events: dragging is off, and of the touch effects
        // only scale is non-zero.
        mDragObject = this.gameObject.AddComponent<DragObject>();
        mDragObject.CanDragMove = false;
        mDragObject.TouchEffectPositionBy = Vector3.zero;
        mDragObject.TouchEffectRotationBy = Vector3.zero;
        mDragObject.TouchEffectScaleBy = Vector3.one * 0.03f;
        mDragObject.OnTouchBegin += OnTouchObjBegin;
        mDragObject.OnTouchEnd += OnTouchObjEnd;
        mDragObject.OnMoving += OnObjMoving;

        Store.OnStorePurchasedCallback += OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose += OnNotifyGetFreeVideoClose;

        // Polling picks up changes that raise no event, such as the reward video becoming ready.
        InvokeRepeating("Dirty", 2.0f, 2.0f);
    }

    void OnDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotifyPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotifyGetFreeVideoClose;
    }

    /// <summary>
    /// The key and the rewarded flag are ignored; any video close refreshes the same way a purchase
    /// does.
    /// </summary>
    protected void OnNotifyGetFreeVideoClose(string getFreeLockKey, int rewarded)
    {
        OnNotifyPurchased();
    }

    protected void OnNotifyPurchased()
    {
        Dirty();

        // Covers locks that are inactive in the hierarchy, and only when the full in-app purchase
        // is owned, whatever LockType is.
        if (AutoDestroy && gameObject.activeInHierarchy == false && Common.IsInAppPurchased())
        {
            GameObject.Destroy(gameObject);
        }
    }

    protected bool OnTouchObjBegin(DragObject sender)
    {
        // Swipe distance is measured from this start position; clearing mIsMoved lets a release
        // without movement count as a tap.
        mTouchPos = UICamera.currentTouch.pos;
        mIsMoved = false;

        if (TMode == TriggerMode.Touch)
        {
            Trigger();
            sender.RemoveEventFocus();
            return true; 
        }

        return false;
    }

    protected bool OnObjMoving(DragObject sender, Vector2 delta)
    {
        // Any move event, however small, cancels the tap trigger in OnTouchObjEnd.
        mIsMoved = true;

        if (TDirection != TriggerDirection.None)
        {
            // Uses the total displacement since touch start, not the per-event delta, so a slow
            // swipe still adds up to TForce.
            Vector2 delta2 = WJUtils.Pixel2Ngui(UICamera.currentTouch.pos - mTouchPos);

            if (TDirection == TriggerDirection.Left && delta2.x < -TForce)
            {
                Trigger();
                // After firing, the enclosing UIScrollView, if there is one, is told the press
                // ended, and the DragObject is sent back.
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
            else if (TDirection == TriggerDirection.Right && delta2.x > TForce)
            {
                Trigger();
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
            else if (TDirection == TriggerDirection.Up && delta2.y > TForce)
            {
                Trigger();
                ReleaseScrollViewPress();
                sender.GoBack(true);
                return true;
            }
        }

        return false;
    }

    protected bool OnTouchObjEnd(DragObject sender)
    {
        if (!mIsMoved)
        {
            Trigger();
        }

        return false;
    }

    protected void ReleaseScrollViewPress()
    {
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);

        if (sv != null)
        {
            sv.Press(false);
        }
    }

    /// <summary>
    /// Priority is OnTrigger first, then the reward video, then the store; in the Unlocked state
    /// nothing happens.
    /// </summary>
    protected void Trigger()
    {
        if (OnTrigger != null)
        {
            OnTrigger();
        }
        else if (mCurState == State.WaitGetFree)
        {
            WJUtils.PlayGetFreeRewardVideo(GetFreeKey, true);
        }
        else if (mCurState == State.WaitUnLock)
        {
            if (LockType == Store.StoreType.GetAll)
            {
                Store.ShowMainStore();
            }
            else
            {
                Store.ShowMiniStore(LockType);
            }
        }
    }

    protected override void OnDoRefresh()
    {
        base.OnDoRefresh();

        bool isPurchased = false;

        // A LockType not listed leaves isPurchased false, so only the get-free key can unlock it.
        switch (LockType)
        {
            case Store.StoreType.GetAll:
                isPurchased = Common.IsInAppPurchased();
                break;
            case Store.StoreType.NoAds:
                isPurchased = WJUtils.IsInAppPurchased(StoreTemplate.Tem("NoAds").IapId, StoreTemplate.Tem("GetAll").IapId);
                break;
            case Store.StoreType.Spa:
                isPurchased = Common.IsSpaPurchased();
                break;
            case Store.StoreType.TakePhotos:
                isPurchased = Common.IsTakePhotosPurchased();
                break;
            case Store.StoreType.CleanHouse:
                isPurchased = Common.IsCleanHousePurchased();
                break;
            case Store.StoreType.HorseDress:
                isPurchased = Common.IsHorseDressPurchased();
                break;
            case Store.StoreType.HorseFood:
                isPurchased = Common.IsHorseFoodPurchased();
                break;
            case Store.StoreType.PrincessDress:
                isPurchased = Common.IsPrincessDressPurchased();
                break;
        }

        // Both overlays are hidden first, and the branches below turn on at most one of them.
        if (GetFreeObj)
        {
            GetFreeObj.SetActive(false);
        }

        if (LockObj)
        {
            LockObj.SetActive(false);
        }

        // The get-free key is only checked when no purchase already unlocks the lock.
        if (!isPurchased && NeedGetFree)
        {
            isPurchased = WJUtils.IsGetFreeUnlocked(GetFreeKey);
        }

        if (isPurchased)
        {
            // 解锁
            if (!mIsFirstDo)
            {
                if (!Common.IsPlaySoundEffect("Common:002"))
                {
                    Common.PlaySoundEffect("Common:002");
                }

                // The particles are moved to the parent so they outlive this object, which is
                // destroyed just below.
                Common.ShowParticles("Particles/home/unlock", gameObject, true, false).transform.parent = gameObject.transform.parent;
            }

            // Unity destroys the object at the end of the frame, so the state assignment after
            // this still runs.
            GameObject.Destroy(gameObject);
            mCurState = State.Unlocked;
        }
        else if (NeedGetFree && WJUtils.IsGetFreeRewardVideoReady(true))
        {
            mCurState = State.WaitGetFree;
            GetFreeObj.SetActive(true);
        }
        else
        {
            mCurState = State.WaitUnLock;
            LockObj.SetActive(true);
        }

        mIsFirstDo = false;
    }
}
