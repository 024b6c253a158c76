/*
 * Base for page controllers. Unity's Awake, Start and OnDestroy pass to the virtual SuperAwake,
 * SuperStart and SuperDestroy, so subclasses extend them by overriding and calling base. Awake
 * builds shared UI under "UI Root": a snapshot prefab, and an input-blocking event mask that stays
 * up until LoadingScene.IsLoading clears. Start shows ads on pages not excluded and polls loading
 * every 0.1 s before calling OnFinishLoading once. The base also handles Escape navigation,
 * screenshots, ad offsets and scene changes. PMiniGame adds music, analytics, the game menu, game
 * completion and next-page navigation keyed on GetPageNum.
 */
using UnityEngine;
using DG.Tweening;

public abstract class PBase : MonoBehaviour
{
    protected Snapshot mSnapshot;
    protected GameObject mSnapshotWaterMark;
    protected UIPanel mEventMask;
    protected GameObject mGameMenu;
    protected UIAnchor mAdsReferenceAnchor;
    protected Common.AdsPosition mAdPos = Common.AdsPosition.Bottom;

    void Awake()
    {
        if ((GameObject.Find ("FPS Counter")) && (!Camera.main.gameObject.GetComponent<GUILayer> ())) {
			Camera.main.gameObject.AddComponent<GUILayer> ();
		}

        SuperAwake();
    }

    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    /// <summary>
    /// AutoInitTopAnchor reads mAdPos, so a subclass that changes mAdPos must do it before calling
    /// base.SuperAwake.
    /// </summary>
    protected virtual void SuperAwake()
    {
        CloseTheMultiTouch();
        AutoInitSnapShot();
        AutoInitEventMask();
        AutoInitTopAnchor();

        WJUtils.OnGetFreeRewardVideoClose += OnNotityGetFree;
        Store.OnStorePurchasedCallback += OnNotityPurchased;
    }

    protected virtual void SuperStart()
    {
        ShowAds();
        InvokeRepeating("OnIsLoadingCheck", 0.1f, 0.1f);
        UICamera.mainCamera.nearClipPlane = -10.0f;
        UICamera.mainCamera.farClipPlane = 10.0f;
    }

    protected virtual void OnFinishLoading()
    {
    }

    protected abstract PageNumber GetPageNum();

    protected virtual void SuperDestroy()
    {
        Store.OnStorePurchasedCallback -= OnNotityPurchased;
        WJUtils.OnGetFreeRewardVideoClose -= OnNotityGetFree;
        // KillAll stops every DOTween tween, not just this page's, and SuperDestroy also stops all
        // 2D sound effects.
        DOTween.KillAll();
        WJSound2D.StopAllEffect();
    }

    #region AutoGen GameObject And Init
    protected void AutoInitTopAnchor()
    {
        // This anchor's pixel offset is what OnCheckAdTimer compares against the ad height.
        mAdsReferenceAnchor = GameObject.Find(mAdPos == Common.AdsPosition.Top ? "UI Root/Screen_Top" : "UI Root/Screen_Bottom").GetComponent<UIAnchor>();
    }

    /// <summary>
    /// The mask panel sits at depth 999 with a 9999 by 9999 collider child that catches touches
    /// everywhere. It starts active, so input stays blocked until OnIsLoadingCheck hides it. Any
    /// older mask is destroyed first, so calling this again leaves only one.
    /// </summary>
    protected void AutoInitEventMask()
    {
        if (mEventMask != null)
        {
            GameObject.Destroy(mEventMask.gameObject);
        }

        mEventMask = NGUITools.AddChild<UIPanel>(GameObject.Find("UI Root"));
        mEventMask.name = "Event Mask";
        mEventMask.depth = 999;
        mEventMask.gameObject.SetActive(true);

        UIWidget widget = NGUITools.AddChild<UIWidget>(mEventMask.gameObject);
        widget.gameObject.AddComponent<BoxCollider>().size = new Vector3(9999, 9999);
    }

    protected void AutoInitGameMenu()
    {
        if (mGameMenu != null)
        {
            GameObject.Destroy(mGameMenu);
        }

        mGameMenu = NGUITools.AddChild(GameObject.Find("UI Root/Screen_TopLeft"), Resources.Load("UI/Utils/MiniGameGoback") as GameObject);
        mGameMenu.name = "GameMenu";

        // The buttons are bound by method-name strings, so renaming OnClickGohome or
        // OnClickTakePhoto also needs these strings changed.
        WJUtils.FindGameObjectByName(mGameMenu, "Goback").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickGohome"));
        WJUtils.FindGameObjectByName(mGameMenu, "Photo").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickTakePhoto"));
    }

    protected void AutoInitSnapShot()
    {
        if (mSnapshot != null)
        {
            GameObject.Destroy(mSnapshot.gameObject);
        }

        GameObject snapshotObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load("UI/Common/Prefabs/Snapshot") as GameObject);
        snapshotObj.name = "Snapshot";

        mSnapshot = snapshotObj.GetComponent<Snapshot>();
        mSnapshot.OnClickClose += OnSnapshotClickClose;
    }

    protected void AutoInitSnapShotWatermark()
    {
        if (mSnapshotWaterMark != null)
        {
            GameObject.Destroy(mSnapshotWaterMark.gameObject);
        }

        string appIconPath = "UI/Common/Prefabs/SnapshotWaterMark";
        mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(appIconPath) as GameObject);
        mSnapshotWaterMark.name = "SnapshotWaterMark";
        // The watermark is created hidden.
        mSnapshotWaterMark.SetActive(false);
    }
    #endregion

    void LateUpdate()
    {
        // Escape is ignored while loading. MainPage hands the back key to WJUtils with
        // DisableAndroidBack; TitleVideo and MainScene go to MainPage; P001 to P007 go to
        // MainScene; any other page ignores it.
        if (Input.GetKeyUp(KeyCode.Escape) && !LoadingScene.IsLoading)
        {
            if (this.GetPageNum() == PageNumber.MainPage)
            {
                WJUtils.CallAction_Void((int)WJAction.DisableAndroidBack, string.Empty);
            }
            else
            {
                if (this.GetPageNum() == PageNumber.TitleVideo ||
                    this.GetPageNum() == PageNumber.MainScene)
                {
                    GotoScene("MainPage");
                }
                else
                {
                    if (this.GetPageNum() == PageNumber.P001 ||
                        this.GetPageNum() == PageNumber.P002 ||
                        this.GetPageNum() == PageNumber.P003 ||
                        this.GetPageNum() == PageNumber.P004 ||
                        this.GetPageNum() == PageNumber.P005 ||
                        this.GetPageNum() == PageNumber.P006 ||
                        this.GetPageNum() == PageNumber.P007)
                    {
                        GotoScene("MainScene");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs every 0.1 s from SuperStart and cancels itself, so OnFinishLoading is called once,
    /// after loading ends.
    /// </summary>
    protected void OnIsLoadingCheck()
    {
        if (!LoadingScene.IsLoading)
        {
            if (mEventMask)
            {
                mEventMask.gameObject.SetActive(false);
            }

            CancelInvoke("OnIsLoadingCheck");
            OnFinishLoading();
        }
    }

    // 会不停的自适应调整
    protected void AdsUpdate()
    {
        string[] edgeNames = { "Screen_Bottom", "Screen_BottomRight", "Screen_BottomLeft" };

        Common.SetUIAnchorOffsetByAds(edgeNames);
    }

    protected void OnCheckAdTimer()
    {
        if (Singleton<GameProgressData>.Instance.g_IsShowAds)
        {
            float offsetY = mAdsReferenceAnchor.pixelOffset.y;
            bool isAdsUpdate = false;

            if (mAdPos == Common.AdsPosition.Top)
            {
                // && binds tighter than ||. For a top banner of height 50 that is visible, an
                // offset of -20 is above -49, so an update is needed; at -50 it stops.
                isAdsUpdate = offsetY > -Common.GetAdsRealSize().y + 1 && Common.IsAdsReallyVisible() || offsetY < -1 && !Common.IsAdsReallyVisible();
            }
            else
            {
                // Bottom case: an update is needed when a visible ad's offset is below its height
                // minus 1, or a hidden ad's offset is above 1. With a 50-pixel ad, an offset of 30
                // starts AdsUpdate and 50 stops it.
                isAdsUpdate = offsetY < Common.GetAdsRealSize().y - 1 && Common.IsAdsReallyVisible() || offsetY > 1 && !Common.IsAdsReallyVisible();
            }
                

            if (isAdsUpdate)
            {
                // The IsInvoking checks keep a single AdsUpdate timer running and cancel it as
                // soon as offsets settle.
                if (!IsInvoking("AdsUpdate"))
                {
                    InvokeRepeating("AdsUpdate", 0.03f, 0.03f);
                }
            }
            else
            {
                if (IsInvoking("AdsUpdate"))
                {
                    CancelInvoke("AdsUpdate");
                }
            }
        }
    }

    #region Event Handler
    protected void OnClickTakePhoto()
    {
        WJUtils.UmengEvent("camera");

        // Cancelling first means several taps within 0.5 s produce one screenshot.
        CancelInvoke("DoSnapshot");
        Invoke("DoSnapshot", 0.5f);
    }

    protected void OnSnapshotClickClose()
    {
        OnNotifySnapshotClose();
    }

    protected void OnClickGohome()
    {
        OnOnNotityClickGohome();
        GotoScene(PageNumber.MainScene.ToString());
    }
    #endregion

     #region Abstract Show
    protected virtual void OnNotifySnapshotBefore()
    {
        // Ads, the AdsMask and touch are all turned off for the capture; OnNotifySnapshotAfter
        // restores only the mask and touch, and ads return in OnNotifySnapshotClose.
        HideAds();

            GameObject go = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");

            if (go != null)
            {
                go.SetActive(false);
            }

        SetSceneTouchEnable(false);
    }

    protected virtual void OnNotifySnapshotAfter()
    {
            GameObject go = WJUtils.FindGameObjectByNameInAllChildren(GameObject.Find("UI Root"), "AdsMask");

            if (go != null)
            {
                go.SetActive(true);
            }

        SetSceneTouchEnable(true);
    }

    protected virtual void OnNotifySnapshotClose()
    {
        WJUtils.ReleaseLastScreenshot();
        Common.ShowChartBoost(false);

        // Uses the same page exclusion list as ShowAds, so ads only come back on pages that showed
        // them.
        if (GetPageNum() != PageNumber.MainPage && GetPageNum() != PageNumber.MainScene &&
            GetPageNum() != PageNumber.TitleVideo && GetPageNum() != PageNumber.P003 &&
            GetPageNum() != PageNumber.P005 && GetPageNum() != PageNumber.P006 &&
            GetPageNum() != PageNumber.P007 && GetPageNum() != PageNumber.P008)
        {
            Common.ShowAdsLastPos();
        }
    }

    // 通知购买时回调
    protected virtual void OnNotityPurchased()
    {
    }

    // 通知获取免费解锁关闭视频回调
    protected virtual void OnNotityGetFree(string getFreeLockKey, int rewarded)
    {
    }

    // 点击回主界面时回调
    protected virtual void OnOnNotityClickGohome()
    {
    }
    #endregion
     
    #region Utils
    public string QueryCurrentPage()
    {
        return GetPageNum().ToString();
    }

    /// <summary>
    /// The flag is inverted: enabling touch hides the blocking mask.
    /// </summary>
    protected void SetSceneTouchEnable(bool enable)
    {
        mEventMask.gameObject.SetActive(!enable);
    }

    /// <summary>
    /// The capture runs synchronously between the Before and After hooks, so hidden ads and masks
    /// never show in the picture. The watermark path comes from the "appIcon" strings template
    /// entry.
    /// </summary>
    protected virtual void DoSnapshot()
    {
        OnNotifySnapshotBefore();
          
        WJSound2D.PlayEffectOneShot("camera", 1f);

        string appIconPath = "[Multi-Language Textures]/" + StringsTemplate.Tem("appIcon").text;
        Texture2D pic = WJUtils.CaptureScreenWithWaterMark3D(appIconPath, false);

        LBSnapshot.Current.ShowSnapshot(pic);

        OnNotifySnapshotAfter();

        WJUtils.UmengEvent("useCamera");
    }

    protected void ShowAds()
    {
        // Pages excluded from ads are MainPage, MainScene, TitleVideo, P003, P005, P006, P007 and
        // P008; every other page shows ads and polls OnCheckAdTimer every 0.25 s.
        if (GetPageNum() != PageNumber.MainPage && GetPageNum() != PageNumber.MainScene &&
            GetPageNum() != PageNumber.TitleVideo && GetPageNum() != PageNumber.P003 &&
            GetPageNum() != PageNumber.P005 && GetPageNum() != PageNumber.P006 &&
            GetPageNum() != PageNumber.P007 && GetPageNum() != PageNumber.P008)
        {
            Common.ShowAds(mAdPos);
            InvokeRepeating("OnCheckAdTimer", 0.1f, 0.25f);
        }
    }

    protected void HideAds()
    {
        WJUtils.HideAds();
    }

    protected void OpenTheMultiTouch()
    {
        UICamera[] uiCameras = FindObjectsOfType<UICamera>();
        
        foreach (UICamera ui in uiCameras)
        {
            ui.allowMultiTouch = true;
        }
    }

    protected void CloseTheMultiTouch()
    {
        UICamera[] uiCameras = FindObjectsOfType<UICamera>();
        
        foreach (UICamera ui in uiCameras)
        {
            ui.allowMultiTouch = false;
        }
    }

    public void GotoScene(string sceneName, string loadingSceneName = "LoadingScene")
    {
        // Touch is blocked once the load begins, so no input reaches the page during the
        // transition.
        HideAds();
        LoadingScene.GotoScene(sceneName, loadingSceneName);
        SetSceneTouchEnable(false);
    }

    /// <summary>
    /// Unlike ShowAds, this starts ad polling without checking the page.
    /// </summary>
    public void CheckAdTimer()
    {
        InvokeRepeating("OnCheckAdTimer", 0.1f, 0.25f);
    }
    #endregion
}

/// <summary>
/// Adds mini-game behaviour: background music and analytics per page, a top-left game menu, game
/// completion and an optional next-scene button.
/// </summary>
public abstract class PMiniGame : PBase
{
    protected bool mIsNeedShowGemGift = false;
    protected GameObject nextButton;
    protected bool mHasFinishGame = false;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        // Builds the game menu after the base has created the shared UI.
        AutoInitLeftTopButton();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        PlayBackgroundMusic();
        UmengEvent();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();

        // The ChartBoost counter rises only for pages other than MainPage and MainScene.
        if (GetPageNum() != PageNumber.MainPage && GetPageNum() != PageNumber.MainScene)
        {
            Common.ChartBoostAddCounter();
        }

        WJUtils.UmengEvent("choosegame", GetPageNum().ToString());
    }

    protected virtual void OnExit()
    {
        WJSound2D.StopAllEffect();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    #region Common Action
    protected void PlayBackgroundMusic()
    {
        // Pages not listed, such as TitleVideo, start no music here.
        switch (GetPageNum())
        {
            case PageNumber.MainPage:
            case PageNumber.MainScene:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:Homepage").Name);
                break;
            case PageNumber.P005:
            case PageNumber.P008:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:001").Name);
                break;
            case PageNumber.P001:
            case PageNumber.P003:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:002").Name);
                break;
            case PageNumber.P004:
            case PageNumber.P006:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:003").Name);
                break;
            case PageNumber.P002:
            case PageNumber.P007:
                WJSound2D.PlayBackgroundMusic(SoundTemplate.Tem("BGM:004").Name);
                break;
        }
    }

    protected void PlayEnterVoice()
    {
        PageNumber pageNumber = this.GetPageNum();

        switch(pageNumber)
        {
            case PageNumber.MainScene:
            case PageNumber.P001:
            case PageNumber.P002:
                // Builds the sound key from the page name, for example "Enter:P002".
                Common.PlaySoundEffect("Enter:" + pageNumber.ToString());
                break;
            case PageNumber.P003:
                Common.PlaySoundEffect("Enter:" + pageNumber.ToString());
                break;
        }
    }

    public virtual void CompleteGame(float delay = 0, int expRewards = 0, int gemRewards = 0, bool needShowGift = false)
    {
        // The flag is stored before any delay, so a delayed OnExcCompleteGame still sees it.
        // Delays under 0.001 s run at once instead of through Invoke.
        mIsNeedShowGemGift = needShowGift;

        if (delay >= 0.001f)
        {
            Invoke("OnExcCompleteGame", delay);
        }
        else
        {
            OnExcCompleteGame();
        }
    }

    protected virtual void OnExcCompleteGame()
    {
        if (mIsNeedShowGemGift)
        {

        }
        else
        {
            // OnExit runs after the scene change starts and stops all sound effects.
            GotoScene("P001");
            OnExit();
        }
    }

    protected virtual void AutoInitLeftTopButton()
    {
        AutoInitGameMenu();
    }

    protected void AutoInitRightTopButton()
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        nextButton = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "NextSceneBtn");

        if (nextButton != null)
        {
            nextButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "OnClickNextBtn"));
        }
    }

    protected virtual void OnClickNextBtn()
    {
        // The next page is the PageNumber value one above this one, and a result of P007 is
        // replaced by P001. If the P pages are consecutive, P003 goes to P004 and P006 goes to
        // P001.
        PageNumber nextPageNumber = this.GetPageNum() + 1;

        if (nextPageNumber == PageNumber.P007)
        {
            nextPageNumber = PageNumber.P001;
        }

        GotoScene(nextPageNumber.ToString());
        OnExit();
    }

    public void ShowNextButton()
    {
        // mHasFinishGame feeds the finish or back analytics sent from OnOnNotityClickGohome.
        mHasFinishGame = true;

        // nextButton must already be found by AutoInitRightTopButton. The particles and the bonus
        // dialog only appear the first time, while the button is still inactive.
        if (!nextButton.activeSelf)
        {
            nextButton.SetActive(true);
            Common.ShowParticles("Particles/communal/fangshe", nextButton, false, false).transform.localPosition = new Vector3(0, 0, 60);

            if (Singleton<GameProgressData>.Instance.IsSceneInRaceBonusPointsState((int)GetPageNum()))
            {
                GameObject heart = GameObject.Find("HeartProgressBar");

                if (heart != null)
                {
                    GameObject heartObj = WJUtils.FindGameObjectByNameInAllChildren(heart, "Heart");
                    Vector3 heartPos = heartObj.transform.position;
                    BonusExplainDialog.ShowDialog(this.GetPageNum(), heartPos);
                }
            }
        }
    }

    protected override void OnOnNotityClickGohome()
    {
        base.OnOnNotityClickGohome();

        // Pages P001, P002, P004 and P006 report as "free" and P003 and P008 as "pack"; each
        // reports "Finish" once ShowNextButton has run, otherwise "Back".
        switch (GetPageNum())
        {
            case PageNumber.P001:
            case PageNumber.P002:
            case PageNumber.P004:
            case PageNumber.P006:
                WJUtils.UmengEvent(mHasFinishGame ? "gameFinish_free" : "gameBack_free", GetPageNum().ToString());
                break;
            case PageNumber.P003:
            case PageNumber.P008:
                WJUtils.UmengEvent(mHasFinishGame ? "gameFinish_pack" : "gameBack_pack", GetPageNum().ToString());
                break;
            default:
                break;
        }
    }

    #endregion
    #region Common Event
    protected override void OnNotifySnapshotClose()
    {
        base.OnNotifySnapshotClose();
    }

    protected virtual void OnClickGoback()
    {
        GotoScene("MainScene");
        OnExit();
    }
    #endregion
    protected void UmengEvent()
    {
        // Only page names containing "P00" are reported, for example "SceneP004".
        if (GetPageNum().ToString().Contains("P00"))
        {
            WJUtils.UmengEvent("Scene" + GetPageNum().ToString());
        }
    }
} 
