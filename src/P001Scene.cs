/*
 * Runs the princess dress-up page. On awake, Initialize finds objects under "UI Root" and "Art",
 * adds a P001Princess component and wires the item scroll container, background touches, the horse
 * click and random idles. After loading, the container slides in and the princess moves. Each
 * accepted item selection dresses the princess and plays a matching animation. Each distinct item
 * key creates a heart, and a full heart bar reveals the next button. mCanMakeUp allows one
 * selection per 0.4 s, and mSoundTimer plays a prompt sound once 20 s pass without an item touch.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class P001Scene : PMiniGame
{
    protected ScrollContainer m_scrollContainer;
    /// <summary>
    /// Set once the heart bar reaches 1; after that CheckGameFinish stops creating hearts.
    /// </summary>
    protected bool mIsOkBtnShowd = false;
    protected P001Princess mRole;
    protected P001Horse mHorse;

    protected ParticleSystem bgParticle;
    protected Transform mCameraTransform;
    protected Vector3 mCameraNormal;
    protected Vector3 mCameraUp;
    protected Vector3 mCameraDown;
    protected FingerTipWithAnimator mDressFingerTip;

    protected RandomIdleController randomIdleController;

    /// <summary>
    /// Keys of items already put on; only the first selection of each key counts toward the heart
    /// bar.
    /// </summary>
    protected List<string> mUsedScrollItemNameList;

    /// <summary>
    /// Cleared at the end of each accepted click and set again 0.4 s later by OnChangeToCanDressup;
    /// while false, OnSelectedItem ignores the click entirely.
    /// </summary>
    protected bool mCanMakeUp = true;

    /// <summary>
    /// The container's on-screen local position, read in InitScroll; mExitPos is 500 units to its
    /// right.
    /// </summary>
    protected Vector3 mEnterPos = Vector3.zero;
    protected Vector3 mExitPos = Vector3.zero;

    protected Transform mHeartOrigin;

    /// <summary>
    /// The item whose reward video is playing; SetLockState unlocks it when the video callback
    /// runs, and a later GetFree click replaces it.
    /// </summary>
    protected ScrollItem TempItem;

    private string[] idleAnimationArr = new string[] { "aniQueer", "aniHope", "aniYield", "aniWow", "aniAkimbo", "aniThinking" };

    /// <summary>
    /// A Makeup item plays one of these, chosen at random, with "ani" prefixed.
    /// </summary>
    private string[] makeupAnimationArr = new string[] { "Lipgloss", "Facepaint", "Close_A", "Eyes" };

    protected Timer mSoundTimer;

    protected GameObject FlyCoinsMask;

    /// <summary>
    /// Idle animations picked at random for the horse.
    /// </summary>
    private string[] RandomIdleArr = new string[] { "aniIdle01", "aniSide" };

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

    protected override void OnExit()
    {
        base.OnExit();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    #region  --------------- Callback -----------------

    protected override void OnClickNextBtn()
    {
        GotoScene(PageNumber.P003.ToString(), "LoadingScene");
        OnExit();
    }

    #endregion

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P001;
    }

    protected void Initialize()
    {
        GameObject UI_Root = GameObject.Find("UI Root");
        GameObject Art_Root = GameObject.Find("Art");

        // The princess component is added at runtime, unlike the horse's, and its looping
        // "aniDressUpIdle" is the state RandomAnimation waits for.
        mRole = WJUtils.FindGameObjectByName(Art_Root, "princess").AddComponent<P001Princess>();
        mRole.OldAnimatorEntity.PlayAnimation("aniDressUpIdle", 0.1f, 1, 1f, true, 0);
        mRole.ShowShadow();

        mHorse = WJUtils.FindComponent<P001Horse>(Art_Root, "Horse");

        InitScroll(UI_Root);
        InitBackgroundEvent(Art_Root);
        InitCameraPos(Art_Root);
        InitHorse(Art_Root);

        PlayerCoins.CreateCoinsLabel();

        mSoundTimer = this.gameObject.AddComponent<Timer>();

        mHeartOrigin = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Screen_Center").transform;

        // The click particles are created stopped and play only while the background is being
        // touched.
        bgParticle = Common.ShowParticles("Particles/p001/click", UI_Root, false, false);
        bgParticle.Stop();

        mDressFingerTip = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "finger").GetComponent<FingerTipWithAnimator>();
        mDressFingerTip.Play("animation");

        mUsedScrollItemNameList = new List<string>();
        FlyCoinsMask = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "FlyCoinsMask");
        FlyCoinsMask.SetActive(false);

        // Random idles go through RandomAnimation; item animations turn this off and
        // GoBackNormalIdle turns it back on.
        randomIdleController = this.gameObject.GetComponent<RandomIdleController>();
        randomIdleController.OnTrigger += RandomAnimation;
        randomIdleController.isEnable = true;
    }

    protected void InitScroll(GameObject UI_Root)
    {
        m_scrollContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "DressUpScrollContainer").GetComponent<ScrollContainer>();
        // Holding an item hides the finger tip and pauses the prompt timer; releasing it restarts
        // the 20 s countdown from zero.
        m_scrollContainer.OnItemTouchBegin += (ScrollItem sender) =>
        {
            mDressFingerTip.EnableTip = false;
            mSoundTimer.IsStart = false;
        };
        m_scrollContainer.OnItemTouchEnd += (ScrollItem sender) =>
        {
            mDressFingerTip.EnableTip = true;
            mSoundTimer.StartToTick(PlaySoundInterval, 20f);
        };
        m_scrollContainer.OnItemClick += OnSelectedItem;
        m_scrollContainer.OnItemDragOut += OnDragOutItem;
        m_scrollContainer.OnQueryItem += QueryScrollItemKeyByType;
        m_scrollContainer.OnTypeChange += OnTypeChange;

        mEnterPos = m_scrollContainer.transform.localPosition;
        // Example: a container at local (100,0,0) starts hidden at (600,0,0) and slides back to
        // (100,0,0).
        mExitPos = mEnterPos + new Vector3(500f, 0f, 0f);

        m_scrollContainer.transform.localPosition = mExitPos;
        m_scrollContainer.enabled = false;
    }

    protected void InitBackgroundEvent(GameObject Art_Root)
    {
        NGUIEventDelegate bg = WJUtils.FindGameObjectByName(Art_Root, "BackGround").GetComponent<NGUIEventDelegate>();
        bg.OnTouchBegin += OnTouchBgBegin;
        bg.OnMoving += OnTouchBgMoving;
        bg.OnTouchEnd += OnTouchBgEnd;
    }

    protected void InitCameraPos(GameObject Art_Root)
    {
        mCameraTransform = WJUtils.FindGameObjectByName(Art_Root, "Main Camera").GetComponent<Transform>();

        mCameraNormal = mCameraTransform.localPosition;
        mCameraUp = WJUtils.FindGameObjectByName(Art_Root, "Camera_01").transform.localPosition;
        mCameraDown = WJUtils.FindGameObjectByName(Art_Root, "Camera_02").transform.localPosition;
    }

    protected void InitHorse(GameObject Art_Root)
    {
        NGUIEventDelegate mHorseOld = WJUtils.FindGameObjectByName(Art_Root, "Horse").AddComponent<NGUIEventDelegate>();
        mHorseOld.OnSingleClick += OnClickHorse;
    }

    //显示小道具栏 
    protected void ScrollContainerMoveIn()
    {
        Common.PlaySoundEffect("Common:001");
        // Slides the container to mEnterPos over 0.3 s after a 0.6 s delay. On completion it
        // notifies the container, moves the camera for the current type and starts the tip and the
        // prompt timer.
        Tween tween = DOTween.To(() =>
        {
            return m_scrollContainer.gameObject.transform.localPosition;
        }, (pos) =>
        {
            m_scrollContainer.gameObject.transform.localPosition = pos;
        }, mEnterPos, 0.3f);
        tween.SetEase(Ease.InQuint);
        tween.SetDelay(0.6f);
        tween.OnComplete(delegate ()
        {
            m_scrollContainer.MoveComplete();
            OnTypeChange(m_scrollContainer.CurItemType);

            mDressFingerTip.EnableTip = true;
            mSoundTimer.StartToTick(PlaySoundInterval, 20f);
        });
        // The princess tween (0.4 s delay plus 0.5 s) ends 0.9 s after the call, as the container
        // tween does (0.6 s plus 0.3 s).
        tween = mRole.gameObject.transform.DOMoveX(-0.3f, 0.5f);
        tween.SetDelay(0.4f);
        tween.SetEase(Ease.InQuint);
    }

    #region -------------- Event Callback -----------------

    /// <summary>
    /// Acts on the item's state. Normal or New items are put on, Selected ones are taken off,
    /// GetFree plays a reward video, Locked opens the store, and Costed spends coins and then puts
    /// the item on.
    /// </summary>
    protected void OnSelectedItem(ScrollItem sender)
    {
        string scrollTypeKey = sender.Template.Type;
        if (mCanMakeUp)
        {
            if (sender.CurState == ScrollItem.State.Normal || sender.CurState == ScrollItem.State.New)
            {
                if (WJUtils.RandomInt(5) == 0)
                {//5分之1几率 播放穿单个道具的伴随音
                    // The extra voice line is skipped while it is still playing, so it does not
                    // stack.
                    if (!Common.IsPlaySoundEffect("P001:002"))
                    {
                        Common.PlaySoundEffect("P001:002");
                    }
                }

                Common.PlaySoundEffect("Common:006");

                m_scrollContainer.RefreshCurScrollList();

                PrincessRole.E_DressUpType dressUpType = PrincessRole.ConversionDressUpToEnum(scrollTypeKey);

                mRole.PutonDress(dressUpType, sender.Template.key, true);

                // Only the animation name changes here; dressUpType was already taken from the
                // item's own type. Example: "Makeup" may become "Eyes" and play "aniEyes", shirt,
                // coat and pants play "aniDress", and "Crown" plays "aniCrown".
                if (scrollTypeKey == "Makeup")
                {
                    scrollTypeKey = makeupAnimationArr[UnityEngine.Random.Range(0, makeupAnimationArr.Length)];
                }

                if (scrollTypeKey == "PrincessShirt" || scrollTypeKey == "PrincessCoat" || scrollTypeKey == "PrincessPants")
                {
                    scrollTypeKey = "Dress";
                }

                // The completion handler is added only when PlayAnimation returns true, and
                // GoBackNormalIdle removes it when it runs.
                if (mRole.OldAnimatorEntity.PlayAnimation("ani" + scrollTypeKey, 0.1f, 1, 1f, false, 0))
                {
                    mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;
                }

                randomIdleController.isEnable = false;

                CheckGameFinish(sender.Template.key);
            }
            else if (sender.CurState == ScrollItem.State.Selected)
            {
                m_scrollContainer.RefreshCurScrollList();
                // Paintbrush items stay on when selected a second time.
                if (!sender.Template.IsPaintbrush)
                {
                    mRole.TakeoffDress(scrollTypeKey);
                }
            }
            else if (sender.CurState == ScrollItem.State.GetFree)
            {
                // The item stays locked until the reward video's callback reaches SetLockState
                // through TempItem.
                sender.isLockState = true;
                TempItem = sender;
                GameUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, SetLockState);
            }
            else if (sender.CurState == ScrollItem.State.Locked)
            {
                Store.ShowMiniStore(Store.StoreType.PrincessDress);
            }
            else if (sender.CurState == ScrollItem.State.LevelLimit)
            {

            }
            else if (sender.CurState == ScrollItem.State.Costed)
            {
                if (GameProgressData.Instance.GetCoins() < sender.Template.Costed)
                {
                    CoinTipDialog.ShowDialog(this);
                }
                else
                {
                    GameProgressData.Instance.ChangeCoins(-sender.Template.Costed);
                    GameProgressData.Instance.PurchasedByCoin(sender.Template.key);
                    FlyCoinsMask.SetActive(true);
                    FlyCoins.CreateCoins(PlayerCoins.Instance.coinsIconTF.position, WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "CoinsFlyPos").transform.position, 0,
                                        Vector3.one * 0.5f, PlayerCoins.Instance.gameObject, () =>
                                        {
                                            FlyCoinsMask.SetActive(false);
                                        });
                    // After paying, the state becomes Normal and the method calls itself, so the
                    // item is put on in the same click. mCanMakeUp is still true at that point
                    // because it is cleared only after all branches.
                    sender.CurState = ScrollItem.State.Normal;
                    OnSelectedItem(sender);
                }
            }

            mCanMakeUp = false;
            // Cancelling first makes the 0.4 s lockout count from the latest click rather than the
            // first.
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
        // Dragging an item out acts as a click; paintbrushes also play their own sound.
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
        mSoundTimer.StartToTick(PlaySoundInterval, 20f);


        mRole.ResetLookAt();

        // Crown, earring, necklace and makeup move the camera to the Camera_01 position, shoes to
        // Camera_02, and every other type back to the camera's starting position, each over 1 s.
        if (typeString == "Crown" || typeString == "Earring" || typeString == "Necklace" || typeString == "Makeup")
        {
            mCameraTransform.DOMove(mCameraUp, 1).SetEase(Ease.InQuint);
        }
        else if (typeString == "Shoes")
        {
            mCameraTransform.DOMove(mCameraDown, 1).SetEase(Ease.InQuint);
        }
        else
        {
            mCameraTransform.DOMove(mCameraNormal, 1).SetEase(Ease.InQuint);
        }
    }

    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
        // Gives the container the key of the item the princess currently wears for that type, as
        // stored in the game progress data.
        return GameProgressData.Instance.QueryDress(mRole.RoleKey, itemTypeStr);
    }

    protected void SetLockState()
    {
        TempItem.isLockState = false;
    }
    /// <summary>
    /// 播忐忑音效
    /// </summary>
    /// <param name="sender"></param>
    protected void PlaySoundInterval(Timer sender)
    {
        // The Timer disarms itself after this callback returns, so the restart is delayed by 0.5
        // s. While no item is touched, the prompt sound repeats about every 20.5 s.
        this.Invoke("ReStartSoundInterval", 0.5f);
        Common.PlaySoundEffect("P001:001");
    }
    /// <summary>
    /// 重新开始忐忑音效的计时
    /// </summary>
    protected void ReStartSoundInterval()
    {
        mSoundTimer.StartToTick(PlaySoundInterval, 20f);
    }

    protected void CheckGameFinish(string scrollItemKey)
    {
        // A repeated key adds nothing, so only distinct items fill the bar.
        if (!mUsedScrollItemNameList.Contains(scrollItemKey))
        {
            mUsedScrollItemNameList.Add(scrollItemKey);
            if (!mIsOkBtnShowd)
            {
                FlyHeart.CreateHeart(mHeartOrigin.position, 0.13f, (float barValue) =>
                {
                    // The bar value comes from FlyHeart; the next button is shown only once it
                    // reaches 1 and the button is not already active.
                    if (barValue >= 1f && nextButton.activeSelf == false)
                    {
                        mIsOkBtnShowd = true;
                        ShowNextButton();
                    }
                });
            }
        }
    }

    #endregion

    #region ------------ Background Event Callback -----------

    protected void OnTouchBgBegin(NGUIEventDelegate eventDelegate)
    {
        bgParticle.Play();
        // The touch's screen position is converted through the UI camera so the particles follow
        // the finger.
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

    protected void OnClickHorse(NGUIEventDelegate sender)
    {
        SwitchSceneTip.ShowDialog(this, GetPageNum());
    }

    protected void RandomAnimation()
    {
        // Random idles start only from the dress-up idle, so they never interrupt an item
        // animation.
        if (mRole.OldAnimatorEntity.IsPlaying("aniDressUpIdle"))
        {
            string arrStr = idleAnimationArr[WJUtils.RandomInt(idleAnimationArr.Length)];
            mRole.OldAnimatorEntity.PlayAnimation(arrStr, 0.1f, 1, 1f, true, 0);
            mRole.OldAnimatorEntity.OnAnimationCompleted += GoBackNormalIdle;

            mHorse.OldAnimatorEntity.PlayAnimation(RandomIdleArr[Random.Range(0, RandomIdleArr.Length)], 0.1f, 1, 1f, true, 0);
        }
    }

    protected void GoBackNormalIdle()
    {
        // The handler unsubscribes first, so each subscription runs it only once.
        mRole.OldAnimatorEntity.OnAnimationCompleted -=GoBackNormalIdle;
        mRole.OldAnimatorEntity.PlayAnimation("aniDressUpIdle", 0.1f, 1, 1f, true, 0);
        randomIdleController.isEnable = true;
    }
    #endregion
}
