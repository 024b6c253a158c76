/*
 * Runs a feeding mini-game in which food items from a scroll list are dragged onto a horse. Locked
 * items are bought with coins, earned by reward videos or sent to the store. Initialize finds the
 * scene objects and subscribes to every food item's touch, click and drag events. OnMovingEnd
 * raycasts the drop point; on hitting the horse it spends one food and starts matching eat
 * animations on horse and princess. Their completion handlers chain follow-up animations and then
 * play the eat effect, whose hearts fill a bar until the next button appears. ResetAllItemState
 * reruns every second to refresh item states from food counts and purchases.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using System;

public class P004Scene : PMiniGame
{
    /// <summary>
    /// Vertical gap between generated items. The item at index n sits at ItemOffset plus n times
    /// ItemSpace downward.
    /// </summary>
    public float ItemSpace = 0;
    /// <summary>
    /// Its world position, projected into UI space, is where the guide finger slides to.
    /// </summary>
    public GameObject mTargetFingerPosObj;


    #region 类内共享变量
    public string ScrollItemPrefabpath = string.Empty;
    protected GameObject m_scrollContainer;
    /// <summary>
    /// Set the first time a heart callback reports a full bar. After that, CheckGameFinish spawns
    /// no more hearts.
    /// </summary>
    protected bool mIsOkBtnShowd = false;
    /// <summary>
    /// Click debounce flag. Each handled click clears it, and ChangeToCanEat restores it 0.3 s
    /// later.
    /// </summary>
    protected bool mCanEat = true;
    protected P004Horse mHorse;
    protected P004Princess mPrincess;
    protected GameObject mFingerTip;
    protected FoodControllor[] allFoods;
    protected Vector3 mScrollLayerPos = Vector3.zero;
    protected Vector3 mScrollContainerPos = Vector3.zero;
    protected Transform mHeartOrigin;
    Vector3 mFingerOriginPos = Vector3.zero;
    protected Dictionary<string, UILabel> mFoodLabs = null;
    /// <summary>
    /// The item whose reward video is playing. AddFood reads it when the video callback fires.
    /// </summary>
    protected ScrollItem TempItem = null;
    public Vector2 ItemDragValue = Vector2.zero;
    public Vector3 ItemOffset = Vector3.zero;

    /// <summary>
    /// True while the horse has no feeding sequence running. Together with mPrincessEatDone, it
    /// decides when the list slides back and whether horse taps and drags react.
    /// </summary>
    protected bool mHorseEatDone = true;
    protected bool mPrincessEatDone = true;

    protected GameObject HorseEatEffectPos;
    protected Timer mSoundTimer = null;
    protected GameObject FlyCoinsMask;
    protected List<ScrollItem> ScrollItemList;
    #endregion
    /// <summary>
    /// Key of the last food fed. PlayEffectAndCheckGameFinish passes it to CheckGameFinish to
    /// choose the heart amount.
    /// </summary>
    protected string mFoodName = null;
    /// <summary>
    /// Icon of the fed item. It is hidden on drop and shown again when the eat effect plays.
    /// </summary>
    protected UISprite Icon;
    protected string mHorseAniName;
    protected string mPrincessAniName;
    /// <summary>
    /// Makes the eat effect and heart check run once per feeding, no matter which character's
    /// handler reaches it.
    /// </summary>
    protected bool IsEatEffectPlayed = false;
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
        // Slides the list in only after loading finishes, starting from the 500-unit offset set in
        // Initialize.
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

    protected override void OnClickNextBtn()
    {
        GotoScene(PageNumber.P008.ToString(), "LoadingScene");
        OnExit();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P004;
    }

    protected void Initialize()
    {
        GameObject root = GameObject.Find("UI Root");
        GameObject artObj = GameObject.Find("Art");

        mSoundTimer = gameObject.AddComponent<Timer>();
        PlayerCoins.CreateCoinsLabel();
        #region 初始化Art场景
        mHorse = artObj.transform.Find("Horse").GetComponent<P004Horse>();
        // Tapping or dragging the horse drives the non-feeding reactions (aniHigh, aniHeart).
        mHorse.OnClick += OnClickHorse;
        mHorse.OnMoving += OnMovingHorse;

        mPrincess = artObj.transform.Find("princess").GetComponent<P004Princess>();
        mHeartOrigin = root.FindGameObjectByNameInAllChildren("mHeartOrigin").transform;
        // Each FoodControllor is later found by matching its GameObject name to a scroll item key.
        allFoods = artObj.transform.Find("FoodContainer").GetComponentsInChildren<FoodControllor>();

        HorseEatEffectPos = mHorse.gameObject.FindGameObjectByNameInAllChildren("Bip001 Neck");
        #endregion

        #region 初始化滚动窗口
        m_scrollContainer = root.FindGameObjectByNameInAllChildren("ScrollContainer");
        GameObject typeContainer = m_scrollContainer.FindGameObjectByName("Types");
        Dictionary<string, ScrollItemTemplate> items = ScrollItemTemplate.Dic();
        int index = 0;

        mFoodLabs = new Dictionary<string, UILabel>();
        ScrollItemList = new List<ScrollItem>();
        // Only templates typed "Food" become items. index counts only those, so item positions are
        // packed without gaps.
        foreach (var j in items)
        {
            if (j.Value.Type != "Food") continue;
            ScrollItem item = ScrollItem.Generate(ScrollItemPrefabpath, j.Key, typeContainer.transform, ItemOffset + (Vector3.down * ItemSpace) * index, ItemDragValue);

            if (!mFoodLabs.ContainsKey(j.Key))
            {
                UILabel lab = item.gameObject.FindGameObjectByNameInAllChildren("FoodLab").GetComponent<UILabel>();
                // Grass gets no mFoodLabs entry, so ResetText never touches its label.
                // ResetItemState also returns early for Grass.
                if (j.Key == "Grass")//草专用，数量显示为999
                {
                    lab.text = "999";
                }
                else
                {
                    bool isIapBought = StoreTemplate.Tem(j.Value.LockType).IapId.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId);
                
                    mFoodLabs.Add(j.Key, lab);
                    // 避免开始选择食物为NEW界面时，数量被重置为0，需要先显示
                    if (j.Value.IsLocked && isIapBought)
                    {
                        lab.text = "999";
                    }
                }

            }
            ScrollItemList.Add(item);
            item.OnTouchBegin += OnTouchBeginItem;//食物开始拖动时候，停止操作指导
            item.OnTouchEnd += OnTouchEndItem;
            item.OnClick += OnSelectedItem;
            item.OnDragOut += OnDragOutItem;
            item.OnMoving += OnMovingItem;
            item.OnMoveEnd += OnMovingEnd;
            item.OnReturnBack += OnReturnBackItem;

            index++;
        }
        #endregion


        mFingerTip = m_scrollContainer.gameObject.FindGameObjectByNameInAllChildren("finger");
        mFingerOriginPos = mFingerTip.transform.position;
        mScrollContainerPos = m_scrollContainer.transform.localPosition;
        // Parks the list 500 units to the right. ScrollContainerMoveIn later tweens it back to the
        // saved position.
        m_scrollContainer.transform.localPosition = mScrollContainerPos + new Vector3(500, 0, 0);

        Invoke("PlayFeedSound", 0.1f);

        // Refreshes every item immediately and then once per second. This is how coin, purchase
        // and reward-video changes reach the item states without explicit calls.
        InvokeRepeating("ResetAllItemState", 0, 1);

        FlyCoinsMask = root.FindGameObjectByNameInAllChildren("FlyCoinsMask");
        FlyCoinsMask.SetActive(false);
    }

    /// <summary>
    /// 滚动条移动动画
    /// </summary>
    protected void ScrollContainerMoveIn()
    {
        Common.PlaySoundEffect("Common:001");
        // Waits 0.6 s, then slides in over 0.3 s. Auto-scroll, the guide finger and the reminder
        // timer start only once the list has arrived.
        m_scrollContainer.transform.DOLocalMove(mScrollContainerPos, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(() =>
        {
            UIScrollView view = m_scrollContainer.FindComponent<UIScrollView>("Types");
            WJNGUITools.ScrollViewAutoScroll(view, 3.0f);

            mFingerTip.transform.localPosition = new Vector3(-30, 35, 0);
            SetFingerTipEnable(true);

            mSoundTimer.StartToTick(PlaySoundInterval, 20f);
        });
    }

    /// <summary>
    /// 触摸及点击对象时的相应方法
    /// </summary>
    /// <param name="sender"></param>
    protected void OnTouchBeginItem(ScrollItem sender)
    {
        // Touching an item hides the guide and pauses the reminder timer. OnTouchEndItem restarts
        // both.
        SetFingerTipEnable(false);
        mSoundTimer.IsStart = false;
    }
    protected void OnTouchEndItem(ScrollItem sender)
    {
        SetFingerTipEnable(true);
        mSoundTimer.StartToTick(PlaySoundInterval, 20f);
    }
    protected void OnSelectedItem(ScrollItem sender)
    {
        // Handles a click according to the item's state. A click inside the 0.3 s window is
        // ignored. Every accepted click restarts that window, even for states that do nothing.
        if (mCanEat)
        {
            switch (sender.CurState)
            {
                case ScrollItem.State.Normal:
                case ScrollItem.State.New:
                    Common.PlaySoundEffect("Common:006");
                    sender.CurState = ScrollItem.State.Normal;
                    break;
                case ScrollItem.State.Selected:
                    break;
                case ScrollItem.State.GetFree:
                    // Locks the item and remembers it in TempItem. AddFood grants one unit when
                    // the reward video calls back.
                    sender.isLockState = true;
                    TempItem = sender;
                    GameUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, AddFood);
                    break;
                case ScrollItem.State.Locked:
                    Store.ShowMiniStore(Store.StoreType.HorseFood);
                    break;
                case ScrollItem.State.LevelLimit:
                    break;
                case ScrollItem.State.Costed:
                    // Example: with 30 coins and a cost of 50, the tip dialog opens and nothing is
                    // bought. With 60 coins, the balance drops to 10, one unit is added, and the
                    // refresh turns the item Normal with count 1.
                    if (GameProgressData.Instance.GetCoins() < sender.Template.Costed)
                    {
                        CoinTipDialog.ShowDialog(this);
                        break;
                    }
                    else
                    {
                        GameProgressData.Instance.ChangeCoins(-sender.Template.Costed);
                        // The mask stays visible while the coins fly and is hidden by the flight's
                        // completion callback.
                        FlyCoinsMask.SetActive(true);
                        FlyCoins.CreateCoins(PlayerCoins.Instance.coinsIconTF.position, sender.gameObject.FindGameObjectByNameInAllChildren("CoinsFlyPos").transform.position, 0, Vector3.one * 0.5f, PlayerCoins.Instance.gameObject, () =>
                        {
                            FlyCoinsMask.SetActive(false);
                        });
                        GameProgressData.Instance.ChangeFood(sender.Template.key, 1);
                        ResetAllItemState();
                    }
                    break;
                default:
                    break;
            }
            mCanEat = false;
            // Cancelling first keeps only one pending ChangeToCanEat, so the window always ends
            // 0.3 s after the latest click.
            CancelInvoke("ChangeToCanEat");
            Invoke("ChangeToCanEat", 0.3f);
        }

    }

    /// <summary>
    /// 拖拽物体操作
    /// </summary>
    /// <param name="sender"></param>
    protected void OnDragOutItem(ScrollItem sender)
    {
        // A drag-out first runs the click handler. Locked, free or costed items therefore go
        // through the same purchase paths when dragged.
        OnSelectedItem(sender);
        Common.PlaySoundEffect("Common:007");
        // The list moves to x = 160, and the dragged icon's real position is shifted by the same
        // 160 in the opposite direction.
        m_scrollContainer.transform.DOLocalMove(new Vector3(160, 0, 0), 0.3f);
        DragObject drag = sender.mIcon.GetComponent<DragObject>();
        Vector3 pos = drag.GetRealPos() + new Vector3(-160, 0, 0);
        drag.SetRealPos(pos);
    }

    /// <summary>
    /// 拖拽过程中物体相应碰撞实现的方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="collisionPos"></param>
    protected void OnMovingItem(ScrollItem sender, Vector3 collisionPos)
    {
    }

    /// <summary>
    /// 拖拽结束时候的碰撞检测方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="collisionPos"></param>
    protected bool OnMovingEnd(ScrollItem sender, Vector3 collisionPos)
    {
        // Only templates with CanDrag can be fed. The drop point goes from UI world space to the
        // screen through the UI camera, then becomes a ray from the main camera into the 3D scene.
        if (sender.Template.CanDrag)
        {
            Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(collisionPos));
            RaycastHit[] hits;
            hits = Physics.RaycastAll(ray);
            for (int i = 0; i < hits.Length; i++)
            {
                // Feeding happens for a hit whose collider is named "Horse". Any other hit, or no
                // hit, leaves the food untouched.
                if (hits[i].collider.name == "Horse")
                {
                    // The animation name is "ani" plus the key up to the first underscore. For
                    // example, key "Apple_2" gives "aniApple" and key "Pop" gives "aniPop".
                    string animName = "ani" + sender.key.Split('_')[0];
                    mFoodName = sender.key;
                    FoodControllor food = GetCurrentFood(sender.key);
                    // Every key containing "Pop" shares one anchor on the princess. Other keys use
                    // "FoodPos_" plus the full key.
                    string foodPosName = sender.key.Contains("Pop") ? "FoodPos_Pop" : "FoodPos_" + sender.key;
                    food.CreateFood(sender.key, mPrincess.gameObject.FindGameObjectByNameInAllChildren(foodPosName));
                    food.StartToDisapear(sender.key);
                    Icon = sender.mIcon;
                    sender.mIcon.alpha = 0;

                    // Consumes one unit and refreshes at once, so an item reaching zero changes
                    // state immediately.
                    GameProgressData.Instance.ChangeFood(sender.Template.key, -1);
                    ResetAllItemState();

                    SetFingerTipEnable(false);
                    mHorseAniName = mPrincessAniName = animName;
                    IsEatEffectPlayed = false;
                    // Both flags drop here. Only the idle branches of GoBackIdleHorse and
                    // GoBackIdlePrincess raise them again.
                    mHorseEatDone = false;
                    mPrincessEatDone = false;
                    mHorse.OldAnimatorEntity.PlayAnimation(animName, 0.1f, 1, 1, true, 0);
                    // Handlers are added on each feeding. They are removed only when their chain
                    // reaches aniIdle.
                    mHorse.OldAnimatorEntity.OnAnimationCompleted += GoBackIdleHorse;
                    mPrincess.OldAnimatorEntity.PlayAnimation(animName, 0.1f, 1, 1, true, 0);
                    mPrincess.OldAnimatorEntity.OnAnimationCompleted += GoBackIdlePrincess;
                }
            }
        }
        // After a missed drop, both flags are still true and the list returns now. After a
        // feeding, the completion handlers return it instead.
        if (mPrincessEatDone && mHorseEatDone)
        {
            m_scrollContainer.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
        }
        return false;
    }

    /// <summary>
    /// 拖拽过程中拖拽停止并且物体返回时的处理方法
    /// </summary>
    /// <param name="sender"></param>
    protected void OnReturnBackItem(ScrollItem sender)
    {
    }

    /// <summary>
    /// 马儿的动画播放结束，返回空闲方法
    /// </summary>
    protected void GoBackIdleHorse()
    {
        // Runs on each horse animation completion during a feeding. The eat effect fires from
        // whichever handler first runs after the other side is fully idle. Apple then plays
        // aniHappy; grape or pop plays aniExcit. Clearing the name makes the next completion go
        // idle. Example: for apple, aniApple ends, aniHappy plays, aniHappy ends, then the horse
        // goes idle and is marked done.
        if (mPrincessEatDone && !IsEatEffectPlayed)
        {
            PlayEffectAndCheckGameFinish();
            IsEatEffectPlayed = true;
        }

        if (mHorseAniName == "aniApple")
        {
            mHorseAniName = string.Empty;
            mHorse.OldAnimatorEntity.PlayAnimation("aniHappy", 0.1f, 1, 1, true, 0);
        }
        else if (mHorseAniName == "aniGrape" || mHorseAniName == "aniPop")
        {
            mHorseAniName = string.Empty;
            mHorse.OldAnimatorEntity.PlayAnimation("aniExcit", 0.1f, 1, 1, true, 0);
        }
        else
        {
            // Unhooks before playing idle, so the idle animation's completion does not re-enter
            // this chain.
            mHorse.OldAnimatorEntity.OnAnimationCompleted -= GoBackIdleHorse;
            mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1, true, 0);
            mHorseEatDone = true;
            // The list returns only when the second of the two characters goes idle.
            if (mPrincessEatDone) m_scrollContainer.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
        }
    }

    /// <summary>
    /// 公主的动画播放结束，返回空闲方法
    /// </summary>
    protected void GoBackIdlePrincess()
    {
        // Mirrors GoBackIdleHorse for the princess. Apple, grape and pop get one extra aniHigh;
        // any other food goes straight to idle.
        if (mHorseEatDone && !IsEatEffectPlayed)
        {
            PlayEffectAndCheckGameFinish();
            IsEatEffectPlayed = true;
        }

        if (mPrincessAniName == "aniApple" || mPrincessAniName == "aniGrape" || mPrincessAniName == "aniPop")
        {
            mPrincessAniName = string.Empty;
            mPrincess.OldAnimatorEntity.PlayAnimation("aniHigh", 0.1f, 1, 1, true, 0);
        }
        else
        {
            mPrincess.OldAnimatorEntity.OnAnimationCompleted -= GoBackIdlePrincess;
            mPrincess.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1, true, 0);
            mPrincessEatDone = true;
            if (mHorseEatDone) m_scrollContainer.transform.DOLocalMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
        }
    }

    /// <summary>
    /// 马儿被点击时候产生的反应方法
    /// </summary>
    /// <param name="sender"></param>
    /// <returns></returns>
    protected bool OnClickHorse(DragObject sender)
    {
        // Horse taps react only when no feeding is running. aniHigh is not restarted while
        // aniHeart or aniHigh is already playing.
        if (mHorseEatDone && mPrincessEatDone)
        {
            SetFingerTipEnable(false);

            if (!mHorse.OldAnimatorEntity.IsPlaying("aniHeart", 0) && !mHorse.OldAnimatorEntity.IsPlaying("aniHigh", 0))
            {
                mHorse.OldAnimatorEntity.PlayAnimation("aniHigh", 0.1f, 1, 1, true, 0);
                mHorse.OldAnimatorEntity.OnAnimationCompleted += HorseIdle;

                mPrincess.OldAnimatorEntity.PlayAnimation("aniHigh", 0.1f, 1, 1, true, 0);
                mPrincess.OldAnimatorEntity.OnAnimationCompleted += PrincessIdle;
            }

        }
        return false;
    }

    /// <summary>
    /// 马儿被拖拽时候发生的反应方法
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="delta"></param>
    /// <returns></returns>
    protected bool OnMovingHorse(DragObject sender, Vector2 delta)
    {
        if (mHorseEatDone && mPrincessEatDone)
        {
            SetFingerTipEnable(false);

            // A drag starts aniHeart unless it is already playing, so it can replace a running
            // aniHigh.
            if (!mHorse.OldAnimatorEntity.IsPlaying("aniHeart", 0))
            {
                mHorse.OldAnimatorEntity.PlayAnimation("aniHeart", 0.1f, 1, 1, true, 0);
                mHorse.OldAnimatorEntity.OnAnimationCompleted += HorseIdle;

                mPrincess.OldAnimatorEntity.PlayAnimation("aniHeart", 0.1f, 1, 1, true, 0);
                mPrincess.OldAnimatorEntity.OnAnimationCompleted += PrincessIdle;
            }

        }
        return false;
    }

    /// <summary>
    /// 返回马儿Idle的方法
    /// </summary>
    protected void HorseIdle()
    {
        // Unhooks first, so the idle animation's own completion does not call this again.
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= HorseIdle;
        SetFingerTipEnable(true);
        mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1, true, 0);
    }

    /// <summary>
    /// 返回公主Idle的方法
    /// </summary>
    protected void PrincessIdle()
    {
        mPrincess.OldAnimatorEntity.OnAnimationCompleted -= PrincessIdle;
        SetFingerTipEnable(true);
        mPrincess.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1, true, 0);
    }

    /// <summary>
    /// Run 0.1 s after Initialize via Invoke.
    /// </summary>
    protected void PlayFeedSound()
    {
        Common.PlaySoundEffect("P004:001");
        mHorse.ShowShadow();
    }

    /// <summary>
    /// 领取免费的食物
    /// </summary>
    protected void AddFood()
    {
        // Reward-video callback. It relies on TempItem having been set by the GetFree branch of
        // OnSelectedItem.
        TempItem.isLockState = false;
        GameProgressData.Instance.ChangeFood(TempItem.Template.key, 1);
        ResetAllItemState();
    }

    /// <summary>
    /// 解决初始化时候同时点击两个食物的BUG
    /// </summary>
    protected void ChangeToCanEat()
    {
        mCanEat = true;
    }

    protected void PlaySoundInterval(Timer sender)
    {
        // Plays the reminder sound. Half a second later, ReStartSoundInterval re-arms the timer
        // with the same 20 argument used everywhere else.
        Invoke("ReStartSoundInterval", 0.5f);
        Common.PlaySoundEffect("P004:002");
    }

    protected void ReStartSoundInterval()
    {
        mSoundTimer.StartToTick(PlaySoundInterval, 20f);
    }

    /// <summary>
    /// 获取当前正在被点击的食物
    /// </summary>
    /// <param name="foodKey"></param>
    /// <returns></returns>
    protected FoodControllor GetCurrentFood(string foodKey)
    {
        // Linear search comparing the key with each food object's name. Returns null when nothing
        // matches.
        for (int i = 0; i < allFoods.Length; i++)
        {
            if (foodKey == allFoods[i].gameObject.name)
            {
                return allFoods[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 操作指导，手指动画
    /// </summary>
    /// <param name="isEnable">手指显示与否</param>
    /// <param name="intervaltime">多长时间后手指出现</param>
    protected void SetFingerTipEnable(bool isEnable, float intervaltime = 5)
    {
        // Enabling computes the target by projecting mTargetFingerPosObj through the main camera
        // to the screen, then through the UI camera back to world space, keeping the finger's own
        // z. The looping sequence waits intervaltime, then three times shows the finger at its
        // origin, slides it to the target in 2.5 s, hides and resets it, and pauses 0.3 s. With
        // the default 5, one loop lasts 5 + 3 × (2.5 + 0.3) = 13.4 s.
        if (isEnable)
        {
            mFingerTip.SetActive(false);
            Vector3 pos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            pos = UICamera.mainCamera.ScreenToWorldPoint(pos);
            pos.z = mFingerOriginPos.z;
            // The sequence carries the finger object as its id (SetId below). Killing by that id
            // drops any earlier guide, so repeated enables never stack.
            DOTween.Kill(mFingerTip, false);
            Sequence sequence = DOTween.Sequence();

            sequence.AppendInterval(intervaltime);
            sequence.AppendCallback(() =>
            {
                mFingerTip.transform.position = mFingerOriginPos;
                mFingerTip.SetActive(true);
            });

            sequence.Append(mFingerTip.transform.DOMove(pos, 2.5f, false)).SetEase(Ease.InOutSine);
            sequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);
            sequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });

            sequence.Append(mFingerTip.transform.DOMove(pos, 2.5f, false)).SetEase(Ease.InOutSine);

            sequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            sequence.AppendInterval(.3f);
            sequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });

            sequence.Append(mFingerTip.transform.DOMove(pos, 2.5f, false)).SetEase(Ease.InOutSine);

            sequence.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            sequence.AppendInterval(0.3f);

            //循环播放
            sequence.SetLoops(-1);

            sequence.SetId(mFingerTip);
        }
        else
        {
            // Disabling stops the guide sequence and snaps the finger back to its starting
            // position.
            mFingerTip.SetActive(false);
            DOTween.Kill(mFingerTip, false);
            mFingerTip.transform.position = mFingerOriginPos;
        }
    }

    /// <summary>
    /// 检查游戏是否结束
    /// </summary>
    /// <param name="scrollItemKey">scrollItem里的key</param>
    /// <param name="originPos"></param>
    protected void CheckGameFinish(string scrollItemKey, Vector3 originPos)
    {
        // Grass sends one heart with value 0.15. Other foods send two hearts of 0.125, the second
        // 0.5 s later via FlyTheHeart, for 0.25 per feeding. The next button appears the first
        // time any callback reports a bar value of at least 1. If the bar sums these values, four
        // non-grass feedings or seven grass feedings fill it.
        if (!mIsOkBtnShowd)
        {
            if (scrollItemKey.Contains("Grass"))
            {
                FlyHeart.CreateHeart(originPos, 0.15f, (barValue) =>
                {
                    if (barValue >= 1.0f && !nextButton.activeSelf)
                    {
                        mIsOkBtnShowd = true;
                        ShowNextButton();
                        Common.PlaySoundEffect("P004:003");
                    }
                });
            }
            else
            {
                float value = 1.0f / 4.0f;
                FlyHeart.CreateHeart(originPos, value / 2, (barValue) =>
                {
                    if (barValue >= 1.0f && !nextButton.activeSelf)
                    {
                        mIsOkBtnShowd = true;
                        ShowNextButton();
                        Common.PlaySoundEffect("P004:003");
                    }
                });
                StartCoroutine(FlyTheHeart(originPos, value / 2));
            }
        }
    }

    protected IEnumerator FlyTheHeart(Vector3 originPos, float velue)
    {
        yield return new WaitForSeconds(0.5f);
        FlyHeart.CreateHeart(originPos, velue, (barValue) =>
        {
            if (barValue >= 1.0f && !nextButton.activeSelf)
            {
                mIsOkBtnShowd = true;
                ShowNextButton();
                Common.PlaySoundEffect("P004:003");
            }
        });
    }

    /// <summary>
    /// gameFinish部分
    /// </summary>
    protected void PlayEffectAndCheckGameFinish()
    {
        SetFingerTipEnable(true);
        Icon.alpha = 1;

        GameObject eatEffect = WJUtils.InstantiatePrefab("Particles/P004/eat");
        Common.PlaySoundEffect("Particles:eat");
        // Places the effect 2 units from the horse's neck toward the camera, so it renders in
        // front of the model.
        eatEffect.transform.position = HorseEatEffectPos.transform.position + (Camera.main.transform.position - HorseEatEffectPos.transform.position).normalized * 2;
        eatEffect.gameObject.AddComponent<WJAutoDestroy>().Delay = 2f;

        Vector3 worldpos = Camera.main.WorldToScreenPoint(eatEffect.transform.position);
        // The effect's horizontal screen fraction (0 at left, 1 at right) sets the heart origin's
        // x to fraction × 2 × |parent x|. Example: fraction 0.5 with parent x of −400 gives 400.
        float _value = worldpos.x / Camera.main.pixelWidth;
        mHeartOrigin.localPosition = new Vector3(_value * Mathf.Abs(mHeartOrigin.parent.localPosition.x) * 2, mHeartOrigin.localPosition.y, 0);

        CheckGameFinish(mFoodName, mHeartOrigin.position);

    }

    /// <summary>
    /// 返回所有动物正常idle的方法
    /// </summary>
    protected void GoBackNormalIdle()
    {
    }

    protected void ResetText(string key, string text)
    {
        if (mFoodLabs.ContainsKey(key))
        {
            mFoodLabs[key].text = text;
        }
    }

    protected void ResetAllItemState()
    {
        for (int i = 0; i < ScrollItemList.Count; i++)
        {
            ResetItemState(ScrollItemList[i]);
        }
    }

    /// <summary>
    /// 初始化食物状态
    /// </summary>
    /// <param name="item"></param>
    protected void ResetItemState(ScrollItem item)
    {
        // Grass is never refreshed, so its fixed 999 label stays.
        if (item.Template.key == "Grass") return;
        // Locked items are checked in order. A purchase makes them Normal with 999. Stock makes
        // them Normal with the count. With the coin store and coin ads both removed, they become
        // GetFree when allowed and a video is ready, otherwise Locked. Otherwise a nonzero cost
        // makes them Costed. When none of these applies, the state is left unchanged.
        if (item.Template.IsLocked)
        {
            bool isIapBought = StoreTemplate.Tem(item.Template.LockType).IapId.IsInAppPurchased(StoreTemplate.Tem("GetAll").IapId);
            if (isIapBought) //解锁了，就直接刷新界面为正常显示
            {
                item.CurState = ScrollItem.State.Normal;
                mFoodLabs[item.Template.key].text = "999";
                return;
            }
            if (GameProgressData.Instance.GetFood(item.Template.key) > 0) //如果这个食物有数量的话，直接视为解锁了，并刷新界面
            {
                item.CurState = ScrollItem.State.Normal;
                // The shown count is capped, so a stock of 1500 displays "999".
                ResetText(item.Template.key, Mathf.Min(GameProgressData.Instance.GetFood(item.Template.key), 999).ToString());
                return;
            }

            if (GameUtils.IsCoinsStoreRemoved() && GameUtils.IsCoinsAdsRemoved())
            {
                if (item.Template.CanGetFree && WJUtils.IsGetFreeRewardVideoReady(true))
                {
                    item.CurState = ScrollItem.State.GetFree;
                }
                else
                {
                    item.CurState = ScrollItem.State.Locked;
                }
                ResetText(item.Template.key, string.Empty);
            }
            else if (item.Template.Costed != 0)
            {
                item.CurState = ScrollItem.State.Costed;
                ResetText(item.Template.key, string.Empty);
            }
        }
        else
        {
            // Unlocked items with stock are Normal with their count. With no stock they fall back
            // to Costed, and their label is cleared.
            if (GameProgressData.Instance.GetFood(item.Template.key) > 0)
            {
                item.CurState = ScrollItem.State.Normal;
                ResetText(item.Template.key, Mathf.Min(GameProgressData.Instance.GetFood(item.Template.key), 999).ToString());
            }
            else
            {
                item.CurState = ScrollItem.State.Costed;
                ResetText(item.Template.key, string.Empty);
            }
        }
    }
}
