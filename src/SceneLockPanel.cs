/*
 * Popup over a locked scene that offers a purchase through the mini store or, when enabled, the
 * get-free video route. Popup builds it under "UI Root" and sets LockKey and storeType before
 * showing it. It returns the panel so the caller can set eventCallBack. Start then polls
 * OnRefreshUI every second. When the matching purchase or the GetFreePanel unlock flag is found,
 * the panel stops polling, hides, calls eventCallBack and destroys itself.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Scene lock panel.
/// </summary>
public class SceneLockPanel : PopupBoxBase
{
    protected UIButton mLockBtn;
    protected UIButton mGetFreeBtn;
    
    public string LockKey;
    public Store.StoreType storeType;
    public ED_Void eventCallBack;  // let UI know lock has released

	public static SceneLockPanel Popup(string _lockKey, Store.StoreType _storeType)
	{
        GameObject go = WJUtils.InstantiatePrefab("UI/Common/Prefabs/SceneLockPanel", GameObject.Find("UI Root"));
        SceneLockPanel comp = go.AddComponent<SceneLockPanel>();
        comp.LockKey = _lockKey;
        comp.storeType = _storeType;
        comp.Show(0.3f, null, PopupBoxBase.PopupMode.ScaleOutback);

        // Runs before Start and uses the storeType just set; a PopImage must exist among the
        // prefab's children.
        comp.InitImage();

        return comp;
	}
	
	void Start() 
	{
		mLockBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "lock");
        mLockBtn.onClick.Add(new EventDelegate(this, "OnClickLock"));
        // The lock button's collider stays off until OnShowMiniStore runs, so the button can't be
        // clicked during the first second.
        mLockBtn.GetComponent<BoxCollider>().enabled = false;

        mGetFreeBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "getfree");
        mGetFreeBtn.onClick.Add(new EventDelegate(this, "OnClickGetFree"));
        mGetFreeBtn.gameObject.SetActive(false);

        OnRefreshUI();
        InvokeRepeating("OnRefreshUI", 1f, 1f);

        // 组件UI显示动画完毕后, 显示迷你商店
        Invoke("OnShowMiniStore", 1f);

        // The get-free button appears half a second after the mini store opens, and only if video
        // get-free is enabled.
        Invoke("OnShowGetFree", 1.5f);
    }

    /// <summary>
    /// Raises the show mini store event.
    /// </summary>
    private void OnShowMiniStore()
    {
        mLockBtn.GetComponent<BoxCollider>().enabled = true;
        Store.ShowMiniStore(storeType);
    }

    /// <summary>
    /// Raises the show get free event.
    /// </summary>
    private void OnShowGetFree()
    {
        if (Common.IsEnableVideoGetFree())
        {
            mGetFreeBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Raises the click close event.
    /// </summary>
    private void OnClickClose()
    {
        Hide(null, true);
    }
    
    /// <summary>
    /// Raises the click lock event.
    /// </summary>
    private void OnClickLock()
    {
        Store.ShowMiniStore(storeType);
    }
    
    /// <summary>
    /// Raises the click get free event.
    /// </summary>
    private void OnClickGetFree()
    {
        // Opens the video panel for this lock key; once that panel writes the unlock flag, the
        // next poll here closes this panel.
        GetFreePanel.Popup(LockKey);
    }
    
    /// <summary>
    /// Raises the refresh UI event.
    /// </summary>
    private void OnRefreshUI()
    {
        // Store types other than these three never count as purchased, so only the get-free flag
        // can unlock them.
        bool purchased = false;
        if (storeType == Store.StoreType.Spa)
        {
           purchased = Common.IsSpaPurchased();
        }
        else if (storeType == Store.StoreType.TakePhotos)
        {
           purchased = Common.IsTakePhotosPurchased();
        }
        else if (storeType == Store.StoreType.CleanHouse)
        {
            purchased = Common.IsCleanHousePurchased();
        }

        if (purchased || GetFreePanel.IsUnlock(LockKey))
        {
            CancelInvoke("OnRefreshUI");
            // The hide callback calls eventCallBack, skipped when the caller never set it, then
            // destroys this GameObject.
            Hide(
                new ED_Void(() => 
                {
                    if (eventCallBack != null)
                    {
                        eventCallBack();
                    }
                    Destroy(this.gameObject);
                }), false);
        }       
    }

    /// <summary>
    /// Inits the image.
    /// </summary>
    private void InitImage()
    {
        PopImage popImage = this.GetComponentInChildren<PopImage>();
        popImage.InitImage(storeType);

    }
}
