/*
 * Popup that unlocks one locked item after the player watches a set number of reward videos. Popup
 * adds the component to a fresh prefab and sets Template from the lock key. Start wires the
 * buttons, refreshes the UI once and then every second, and subscribes to the reward-video close
 * event. Views are counted in the single PlayerPrefs key "GETFREE_VIDEO_TIMES", which is shared by
 * all items. Claiming subtracts the template's required count and writes the per-item flag that
 * IsUnlock reads.
 */
using UnityEngine;
using DG.Tweening;

public class GetFreePanel : PopupBoxBase
{
	protected UIButton      mCloseBtn;
	protected UISprite      mConnectSpr;
	protected UIButton      mGetBtn;
	protected UIButton      mWatch;
	protected UILabel       mScheduleLab;
	protected UISprite      mScheduleSpr;
	
	public  VideoGetFreeTemplate    Template;
	
	public static event ED_Void     OnGetFreeCallback;
    
    /// <summary>
    /// Key passed when playing the video; OnNotityGetFree counts a view only when the close event
    /// reports this same key.
    /// </summary>
    private const string _get_free_key = "_getfreepanel_";
	
	public static void Popup(string lockKey)
	{
        GameObject go = WJUtils.InstantiatePrefab("UI/Common/Prefabs/GetFreePanel", GameObject.Find("UI Root"));
        // Template is assigned right after AddComponent, before Start reads Template.Icon and
        // Template.key.
        GetFreePanel comp = go.AddComponent<GetFreePanel>();
       
        comp.Template = VideoGetFreeTemplate.Tem(lockKey);
        
        comp.Show(0f, null, PopupBoxBase.PopupMode.ScaleOutback);
	}
	
	void Start()
	{
		mCloseBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "Close");
        mCloseBtn.onClick.Add(new EventDelegate(this, "OnClickClose"));
        
        mConnectSpr = WJUtils.FindComponent<UISprite>(this.gameObject, "connecting");
        
        mGetBtn = WJUtils.FindComponent<UIButton>(this.gameObject, "get");
        mGetBtn.onClick.Add(new EventDelegate(this, "OnClickGet"));
        
        mWatch = WJUtils.FindComponent<UIButton>(this.gameObject, "watch");
        mWatch.onClick.Add(new EventDelegate(this, "OnClickWatch"));
        
        mScheduleLab = WJUtils.FindComponent<UILabel>(this.gameObject, "Times");
        mScheduleSpr = WJUtils.FindComponent<UISprite>(this.gameObject, "schedule");
        
        WJUtils.FindComponent<UISprite>(this.gameObject, "HeadIcon").spriteName = Template.Icon;
       
        LabelAdapter title = WJUtils.FindComponent<LabelAdapter>(this.gameObject, "UnlockLabel");
        title.Reset("GetFreePanel_1|" + Template.key);
        
        OnRefreshUI();
        // Polling every second keeps the watch and connecting buttons in step with video
        // availability, which is checked only in OnRefreshUI.
        InvokeRepeating("OnRefreshUI", 1f, 1f);
        
        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
    }
    
    void OnDestroy()
    {
        // The shared PopupBoxBase.PopupCount is decremented only when mIsShowed is set.
        if (mIsShowed)
        {
            PopupBoxBase.PopupCount--;
        }
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
    }
    
    /// <summary>
	/// 获取到视频奖励
	/// </summary>
	private void OnNotityGetFree(string getFreeLockKey, int rewarded)
	{
	    // A view is counted only for this panel's key and only when WJUtils.IsGetFreeUnlocked
	    // confirms it.
	    if (_get_free_key == getFreeLockKey && WJUtils.IsGetFreeUnlocked(getFreeLockKey))
        {
            AddVideoTimes();
        }
        
        int times = GetVideoTimes();
        int max_times =  Template.GetfreeTimes;
        // Clamping makes the statistic check match the button check; e.g. 4 views with 3 required
        // counts as 3, which meets the limit.
        times = Mathf.Min(times, max_times);
        
        // when the video is watched completely, just statistics it
        if (times >= max_times)
        {
            // Umeng statistics
            WJUtils.UmengEvent("getfree", Template.key);
        }

        OnRefreshUI();
        // Restarts the one-second polling that OnClickWatch stopped before playing the video.
        CancelInvoke("OnRefreshUI");
        InvokeRepeating("OnRefreshUI", 1f, 1f);
	}

	private void OnRefreshUI()
	{
        int times = GetVideoTimes();
        int max_times = Template.GetfreeTimes;
	    
	    // Fill fraction for the progress sprite, e.g. 2 of 3 views gives about 0.667. It is
	    // computed before clamping, so extra views give a value above 1.
	    float dest_schedule = (float)times / (float)max_times;
        
        // Kills any tween still running on this sprite, found through the SetId below, so the
        // once-per-second refresh never stacks tweens.
        DOTween.Kill(mScheduleSpr, false);
        DOTween.To(
           () => mScheduleSpr.fillAmount, 
            (float f) => mScheduleSpr.fillAmount = f, 
            dest_schedule, 
            0.3f
        ).SetId(mScheduleSpr).SetEase(Ease.Linear);
        
        times = Mathf.Min(times, max_times);

        mScheduleLab.text = times.ToString() + "/" + max_times.ToString();
        
        if (times >= max_times)     // 达到视频要求时，显示领取按钮
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mWatch.gameObject, false);
            SetActive(mGetBtn.gameObject, true);
        }
        else if (WJUtils.IsGetFreeRewardVideoReady(false))
        {
            SetActive(mConnectSpr.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            SetActive(mWatch.gameObject, true);
        }
        else
        {
            SetActive(mWatch.gameObject, false);
            SetActive(mGetBtn.gameObject, false);
            SetActive(mConnectSpr.gameObject, true);
        }
	}
	
	/// <summary>
	/// Calls SetActive only on a change, so the every-second refresh leaves objects alone when they
	/// are already in the right state.
	/// </summary>
	private void SetActive(GameObject go, bool enable)
    {
        if (go.activeSelf != enable)
        {
            go.SetActive(enable);
        }
    }
	
	private void OnClickClose()
	{
	    Hide(null, true);
	}
	
    private void OnClickWatch()
    {
        // Stops polling while the video plays; OnNotityGetFree starts it again when the close
        // event arrives.
        CancelInvoke("OnRefreshUI");
        WJUtils.PlayGetFreeRewardVideo(GetFreePanel._get_free_key, true);
    }
    
	private void OnClickGet()
	{
        // 更新存储 
        GetUnlock();  
        
        // 关闭UI
        CancelInvoke("OnRefreshUI");
       	OnClickClose();
        
        // Static event, so every subscriber is notified on any claim; it fires after the panel has
        // started hiding.
        if (GetFreePanel.OnGetFreeCallback != null)
        {
            GetFreePanel.OnGetFreeCallback();
        }
	}
	
	/// <summary>
	/// Gets the video times.
	/// </summary>
	/// <returns>The video times.</returns>
	private int GetVideoTimes()
    {
        return PlayerPrefs.GetInt("GETFREE_VIDEO_TIMES", 0);
    }
    
    private void AddVideoTimes()
    {
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", GetVideoTimes() + 1);
        PlayerPrefs.Save();
    }
    
    /// <summary>
	/// 解锁
	/// </summary>
    private void GetUnlock()
    {
        // Consumes the required views, keeps any surplus and never goes below 0; e.g. 5 saved with
        // 3 required leaves 2.
        PlayerPrefs.SetInt("GETFREE_VIDEO_TIMES", Mathf.Max(0, GetVideoTimes()-Template.GetfreeTimes));
        PlayerPrefs.SetInt("VIDEO_" + Template.key + "_GetFree", 1);
        PlayerPrefs.Save();
    }
    
    public static bool IsUnlock(string key)
    {
        // True only when video get-free is enabled and GetUnlock has written this key's flag as 1.
        return Common.IsEnableVideoGetFree() && PlayerPrefs.GetInt("VIDEO_" + key + "_GetFree", 0) == 1;
    }
}
