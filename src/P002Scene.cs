/*
 * Runs a dress-up scene: on awake it finds the horse, the princess, the scroll container, the
 * finger tip, the click particle and the coin mask under "UI Root" and "Art", then wires the
 * scroll, background and princess events. After loading, the scroll container slides in from its
 * parked spot to the right, and the horse moves into place. Picking an item goes through
 * OnSelectedItem, which branches on the item's state to dress or undress the horse, unlock it
 * through a reward video, open the store or spend coins. A 0.4 s lockout then blocks further
 * picks. Each newly used item key sends a heart toward a bar, and when the bar reaches 1 the next
 * button shows. A repeating timer plays a prompt sound and gives the princess a random idle, and
 * it pauses while an item is held.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class P002Scene : PMiniGame
{
    protected ScrollContainer m_scrollContainer;

    /// <summary>
    /// Set once the heart bar fills and the next button is shown; after that CheckGameFinish
    /// creates no more hearts.
    /// </summary>
    protected bool mIsOkBtnShowd = false;

    /// <summary>
    /// Gate for OnSelectedItem: it is cleared after each handled pick and set again by
    /// OnChangeToCanDressup 0.4 s later, so taps in between are dropped.
    /// </summary>
    protected bool mCanMakeUp = true;

    protected P002Horse mHorse;

    protected ParticleSystem bgParticle;

    protected FingerTipWithAnimator mDressFingerTip;

    /// <summary>
    /// Keys of items already put on; a key counts toward the heart bar only the first time it is
    /// used.
    /// </summary>
    protected List<string> mUsedScrollItemNameList;

    protected Transform mHeartOrigin;

    /// <summary>
    /// The item waiting on a reward video; SetLockState clears its lock flag when the video
    /// callback runs, and only one pending item is held at a time.
    /// </summary>
    protected ScrollItem TempItem;

    protected Timer mSoundTimer;

    protected GameObject FlyCoinsMask;

    protected P002Princess mPrincess;

    /// <summary>
    /// The scroll container's docked local position and a parked position 500 units to its right,
    /// both filled in by InitScroll.
    /// </summary>
    protected Vector3 mEnterPos = Vector3.zero;

    protected Vector3 mExitPos = Vector3.zero;

    /// <summary>
    /// Princess idle variants, one picked at random by PlaySoundInterval while she is in her base
    /// idle.
    /// </summary>
    private string[] idleAnimationArr = new string[] 
    { "aniQueer",
        "aniHope",
        "aniYield",
        "aniWow",
        "aniAkimbo",
        "aniThinking"
    };

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        AutoInitRightTopButton();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        ScrollContainerMoveIn();
    }

    protected override void OnClickNextBtn()
    {
        GotoScene("MainScene", "LoadingScene");
        OnExit();
    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P002;
    }

    protected void Initialize()
    {
        // Everything below is looked up by name, so the hierarchy must contain "UI Root", "Art"
        // and the named children for these calls to find them.
        GameObject UI_Root = GameObject.Find("UI Root");
        GameObject Art_Root = GameObject.Find("Art");

        mHorse = WJUtils.FindGameObjectByName(Art_Root, "Horse").AddComponent<P002Horse>();
        mHorse.ShowShadow();

        mPrincess = WJUtils.FindComponent<P002Princess>(Art_Root, "princess");
        mPrincess.OldAnimatorEntity.PlayAnimation("aniDressUpIdle", 0.1f, 1, 1, true, 0);

        InitScroll(UI_Root);
        InitBackgroundEvent(Art_Root);
        InitPrincess(Art_Root);
        PlayerCoins.CreateCoinsLabel();

        mSoundTimer = gameObject.AddComponent<Timer>();
        mHeartOrigin = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Screen_Center").transform;
        // The click particle is created and stopped at once; the background touch handlers start
        // it, move it and stop it.
        bgParticle = Common.ShowParticles("Particles/p001/click", UI_Root, false, false);
        bgParticle.Stop();
        mDressFingerTip = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "finger").GetComponent<FingerTipWithAnimator>();
        mDressFingerTip.Play("animation");
        mUsedScrollItemNameList = new List<string>();

        FlyCoinsMask = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "FlyCoinsMask");
        FlyCoinsMask.SetActive(false);
    }

    protected void InitScroll(GameObject UI_Root)
    {
        m_scrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "HorseScrollContainer").GetComponent<ScrollContainer>();
        // Holding an item hides the finger tip and halts the sound timer, and releasing it brings
        // both back, so the prompt does not fire mid-drag.
        m_scrollContainer.OnItemTouchBegin += (sender) => { mDressFingerTip.EnableTip = false; mSoundTimer.IsStart = false; };
        m_scrollContainer.OnItemTouchEnd += (sender) => { mDressFingerTip.EnableTip = true; mSoundTimer.StartToTick(PlaySoundInterval, 20); };
        m_scrollContainer.OnItemClick += OnSelectedItem;
        m_scrollContainer.OnItemDragOut += OnDragOutItem;
        m_scrollContainer.OnQueryItem += QueryScrollItemKeyByType;
        m_scrollContainer.OnTypeChange += OnTypeChange;
        // Record the docked position, then park the container to the right and disable it until
        // ScrollContainerMoveIn brings it back.
        mEnterPos = m_scrollContainer.transform.localPosition;
        mExitPos = mEnterPos + new Vector3(500, 0, 0);
        m_scrollContainer.transform.localPosition = mExitPos;
        m_scrollContainer.enabled = false;
    }

    protected void InitBackgroundEvent(GameObject Art_Root)
    {
        NGUIEventDelegate eventDelegate = WJUtils.FindGameObjectByName(Art_Root, "BackGround").GetComponent<NGUIEventDelegate>();
        eventDelegate.OnTouchBegin += OnTouchBgBegin;
        eventDelegate.OnMoving += OnTouchBgMoving;
        eventDelegate.OnTouchEnd += OnTouchBgEnd;
    }

    protected void InitPrincess(GameObject Art_Root)
    {
        NGUIEventDelegate eventDelegate = WJUtils.FindGameObjectByName(Art_Root, "princess").AddComponent<NGUIEventDelegate>();
        eventDelegate.OnSingleClick += OnClickPrincess;
    }

    protected void ScrollContainerMoveIn()
    {
        Common.PlaySoundEffect("Common:001");

        // Slides the container from its parked spot to mEnterPos over 0.3 s after a 0.6 s delay,
        // so it finishes about 0.9 s after loading. Only on completion does it apply the current
        // type, enable the tip and start the sound timer.
        Tween tween = DOTween.To(() => { return m_scrollContainer.gameObject.transform.localPosition; }, (Vector3 pos) => { m_scrollContainer.gameObject.transform.localPosition = pos; }, mEnterPos, 0.3f);
        tween.SetEase(Ease.OutSine);
        tween.SetDelay(0.6f);
        tween.OnComplete(() => { m_scrollContainer.MoveComplete(); OnTypeChange(m_scrollContainer.CurItemType); mDressFingerTip.EnableTip = true; mSoundTimer.StartToTick(PlaySoundInterval, 20); });

        // The horse moves to world x -0.6 over 0.5 s after a 0.4 s delay, alongside the container.
        tween = mHorse.gameObject.transform.DOMoveX(-0.6f, 0.5f);
        tween.SetDelay(0.4f);
        tween.SetEase(Ease.OutSine);
    }

    protected void OnSelectedItem(ScrollItem sender)
    {
        string type = sender.Template.Type;

        if (mCanMakeUp)
        {
            switch (sender.CurState)
            {
                case ScrollItem.State.Normal:
                case ScrollItem.State.New:
                    // When RandomInt(5) gives 0 and this voice line is not already playing, it
                    // plays on top of the click sound.
                    if (WJUtils.RandomInt(5) == 0 && !Common.IsPlaySoundEffect("P002:002"))
                    {
                        Common.PlaySoundEffect("P002:002");
                    }
                    Common.PlaySoundEffect("Common:006");
                    m_scrollContainer.RefreshCurScrollList();
                    HorseRole.E_DressUpType dressType = HorseRole.ConversionDressUpToEnum(type);
                    mHorse.PutonDress(dressType, sender.Template.key, true);
                    // The completion handler is attached only if the animation started;
                    // GoBackNormalIdle detaches itself when it runs.
                    if (mHorse.OldAnimatorEntity.PlayAnimation(GetAniName(type), 0.1f, 1, 1, false, 0))
                    {
                        mHorse.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
                    }
                    CheckGameFinish(sender.Template.key);
                    break;
                case ScrollItem.State.Selected:
                    m_scrollContainer.RefreshCurScrollList();
                    // Picking an item that is already worn takes it off, except paintbrush items,
                    // which stay on.
                    if (!sender.Template.IsPaintbrush)
                    {
                        mHorse.TakeoffDress(type);
                    }
                    break;
                case ScrollItem.State.GetFree:
                    // The item is flagged as locked while the reward video runs, and SetLockState
                    // clears the flag through TempItem.
                    sender.isLockState = true;
                    TempItem = sender;
                    GameUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, SetLockState);
                    break;
                case ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.HorseDress);
                    break;
                case ScrollItem.State.LevelLimit:
                    break;
                case ScrollItem.State.Costed:
                    // With too few coins a dialog opens; otherwise the price is subtracted, and
                    // coins fly from the coin icon to the item's CoinsFlyPos with FlyCoinsMask
                    // shown until they land.
                    if (Singleton<GameProgressData>.Instance.GetCoins() < sender.Template.Costed)
                    {
                        CoinTipDialog.ShowDialog(this);
                    }
                    else
                    {
                        Singleton<GameProgressData>.Instance.ChangeCoins(-sender.Template.Costed);

                        FlyCoinsMask.SetActive(true);

                        FlyCoins.CreateCoins(PlayerCoins.Instance.coinsIconTF.position,
                            WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject,"CoinsFlyPos").transform.position, 0, Vector3.one * 0.5f, PlayerCoins.Instance.gameObject,
                            () => {
                                FlyCoinsMask.SetActive(false);
                            } );

                        Singleton<GameProgressData>.Instance.PurchasedByCoin(sender.Template.key);
                        // Switching to Normal and re-entering applies the item at once: mCanMakeUp
                        // is still true here, so the nested call runs the Normal branch and
                        // dresses the horse. The outer call then restarts the same 0.4 s lockout.
                        sender.CurState = ScrollItem.State.Normal;
                        OnSelectedItem(sender);
                    }
                    break;
            }
            mCanMakeUp = false;
            // Cancel any pending reset so that only one is queued, then reopen the gate after 0.4
            // s.
            CancelInvoke("OnChangeToCanDressup");
            Invoke("OnChangeToCanDressup", 0.4f);
        }
    }

    protected void OnChangeToCanDressup()
    {
        mCanMakeUp = true;
    }

    protected void OnDragOutItem(ScrollItem sender)
    {
        // Dragging an item out counts as a pick; paintbrush items also play their own sound.
        OnSelectedItem(sender);
        if (sender.Template.IsPaintbrush)
        {
            Common.PlaySoundEffect("Common:007");
        }
    }

    protected void OnTypeChange(string typeString)
    {
        mDressFingerTip.EnableTip = false;
        mDressFingerTip.EnableTip = true;
        mSoundTimer.StartToTick(PlaySoundInterval, 20);
    }

    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
        // Answers the scroll container's query with the key saved for this horse's role and the
        // given type.
        return Singleton<GameProgressData>.Instance.QueryDress(mHorse.RoleKey, itemTypeStr);
    }

    protected void SetLockState()
    {
        TempItem.isLockState = false;
    }

    /// <summary>
    /// Leg maps to aniLegs, HorseEyes and Head map to aniHead, and every other type maps to
    /// aniBody.
    /// </summary>
    protected string GetAniName(string itemType)
    {
        if (itemType == "Leg")
        {
            return "aniLegs";

        }
        else if (itemType == "HorseEyes" || itemType == "Head")
        {
            return "aniHead";
        }
        else
        {
            return "aniBody";
        }
    }

    protected void GoBackNormalIdle()
    {
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= GoBackNormalIdle;
        mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1, true, 0);
        // Random.Range with ints excludes the maximum, so this gives 5, 6 or 7, which doubles to
        // 10, 12 or 14.
        mHorse.mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
        mHorse.mRandomIdleController.isEnable = true;
    }

    protected void PlaySoundInterval(Timer sender)
    {
        // The timer callback schedules its own restart 0.5 s later, which keeps the prompt
        // repeating until a touch stops the timer.
        Invoke("ReStartSoundInterval", 0.5f);
        Common.PlaySoundEffect("P002:001");

        // Acts only while the princess is in aniDressUpIdle, so a variant already playing is not
        // cut off; the completion handler unsubscribes itself and returns her to the base idle.
        if( mPrincess.OldAnimatorEntity.IsPlaying("aniDressUpIdle", 0) )
        {
            string ani = idleAnimationArr[WJUtils.RandomInt(idleAnimationArr.Length)];
            mPrincess.OldAnimatorEntity.PlayAnimation(ani, 0.1f, 1, 1, true, 0);
            mPrincess.OldAnimatorEntity.OnAnimationCompleted += PrincessGoBackNormalIdle;
        }
    }

    protected void PrincessGoBackNormalIdle()
    {
        mPrincess.OldAnimatorEntity.OnAnimationCompleted -= PrincessGoBackNormalIdle;
        mPrincess.OldAnimatorEntity.PlayAnimation("aniDressUpIdle", 0.1f, 1, 1, true, 0);
    }

    protected void ReStartSoundInterval()
    {
        mSoundTimer.StartToTick(PlaySoundInterval, 20);
    }

    protected void CheckGameFinish(string scrollItemKey)
    {
        // Repeat picks of the same key are ignored, so each distinct item sends at most one heart.
        if (!mUsedScrollItemNameList.Contains(scrollItemKey))
        {
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShowd)
            {
                // The heart's callback receives the bar value. At 1 or more, with the next button
                // still hidden, it marks the button shown, displays it and clears the first-run
                // flag if it is set.
                FlyHeart.CreateHeart(mHeartOrigin.position, 0.13f, (float barValue) =>
                {
                    if (barValue >= 1 && !nextButton.activeSelf)
                    {
                        mIsOkBtnShowd = true;
                        ShowNextButton();
                        if (Singleton<GameProgressData>.Instance.IsFirstRunMiniGame())
                        {
                            Singleton<GameProgressData>.Instance.DisenableFirstRunMiniGame();
                        }
                    }
                });
            }
        }
    }

    protected void OnTouchBgBegin(NGUIEventDelegate eventDelegate)
    {
        bgParticle.Play();
        // The touch's screen position is converted through the UI camera so the particle sits
        // under the finger.
        bgParticle.gameObject.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgMoving(NGUIEventDelegate eventDelegate)
    {
        bgParticle.gameObject.transform.position = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
    }

    protected void OnTouchBgEnd(NGUIEventDelegate eventDelegate)
    {
        bgParticle.Stop();
    }

    protected void OnClickPrincess(NGUIEventDelegate sender)
    {
        SwitchSceneTip.ShowDialog(this, GetPageNum());
    }
}
