/*
 * Runs the princess horse race scene from intro animation to result dialog. SuperAwake wires the
 * intro, the bonus panel and the race objects, and SuperStart builds the track splines, gives each
 * runner a rider model and hides the runners. The intro camera's events, or the Skip button, drive
 * OnStartActionFinish through MaskEnter (fade to black), MaskExit (switch to the race camera, show
 * runners and UI) and StartActionFinish (show the countdown). The countdown's end starts the race
 * and the progress bar, whose finish events count places until the player's runner finishes and
 * the result dialog opens. Pause and snapshot both freeze the race manager and the countdown
 * animator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 公主和王子结合赛跑场景
/// </summary>
public class P007Scene : PMiniGame
{
    protected UILabel mCoinsLabel;
    protected RaceProgressBar mRaceProgressBar;
    protected RaceManager mRaceManager;

    /// <summary>
    /// Runner count read from runnerEntityManager in InitializeRace; SuperStart and the runner
    /// loops use the same indices.
    /// </summary>
    protected int mTotalRunningRunner;

    protected CountdownAnimationReceiver mCountdownAnimationReceiver;

    // UI
    protected UIButton mPauseBtn;
    protected UIButton mCameraBtn;

    // Art
    protected Camera mCameraRace;
    protected Camera mCameraStartAction;
    protected GameObject mHorseStartObj;
    protected GameObject mPrincessStartObj;

    protected GameObject mBonusUIPanelObj;
    protected MaskPanel mMaskPanel;
    /// <summary>
    /// AddParticle objects of bonus bars that are already full, handed to the result dialog; empty
    /// when no bonus state is stored.
    /// </summary>
    protected List<GameObject> mAddParticleList;

    /// <summary>
    /// Counts runners that have crossed the line; at the moment the player finishes it equals the
    /// player's place.
    /// </summary>
    protected int mRaceResultRanking;

    // Start action中的点击遮罩
    protected DragObject mStartEvenCover;
    // 过滤演出按钮
    protected DragObject mSkip;
    // 是否显示了skip按钮
    protected bool mIsShowSkip;

    void Update()
    {
    }

    protected bool mIsNewbieTutorial;
    /// <summary>
    /// All three setups run before SuperStart, which relies on mRaceManager and mTotalRunningRunner
    /// set by InitializeRace.
    /// </summary>
    protected override void SuperAwake()
    {
        base.SuperAwake();

        InitializeStartAction();
        InitializeBonusPanel();
        InitializeRace();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        // 获取所有跑道片段的实际路线
        mRaceManager.trackSegmentManager.CreateAllTrackSegmentsSplinePath();

        // 创建一系列随机Runner形象
        for (int i = 0; i < mTotalRunningRunner; i++)
        {
            // The runner at referenceSplineMotionIndex is the player and gets the fixed-dress
            // princess; every other index gets a random prince or princess.
            RunnerEntity currRunnerEntity = mRaceManager.runnerEntityManager.GetRunnerEntityByIndex(i);

            if (mRaceManager.referenceSplineMotionIndex == i)
            {
                currRunnerEntity.BindPersonModel(CreatePlayer(currRunnerEntity.gameObject));
            }
            else
            {
                currRunnerEntity.BindPersonModel(CreateRandomPerson(currRunnerEntity.gameObject));
            }
        }

        // 演出效果，最后再显示对象
        mRaceManager.runnerEntityManager.gameObject.SetActive(false);
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        // The tap cover stays inactive until loading ends, so the Skip toggle cannot be used
        // earlier.
        mStartEvenCover.gameObject.SetActive(true);
    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        // Clears the tutorial flag on leaving, so the next visit reads false in InitializeRace.
        Singleton<GameProgressData>.Instance.SetRaceNewbieTutorial(false);

        Common.ShowFirstTimeRate();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P007;
    }

    protected override void AutoInitLeftTopButton()
    {
        GameObject uiRoot = GameObject.Find("UI Root");

        // NGUI EventDelegate binds by method name, so renaming OnClickPause or OnClickTakePhoto
        // breaks these buttons.
        WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "PauseBtn").GetComponent<UIButton>().onClick.Add(
            new EventDelegate(this, "OnClickPause")
        );
        WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "CameraBtn").GetComponent<UIButton>().onClick.Add(
            new EventDelegate(this, "OnClickTakePhoto")
        );
    }

    protected override void DoSnapshot()
    {
        base.DoSnapshot();

        // Cancel first so repeated snapshots leave a single pending call; the race is paused 0.3 s
        // after the snapshot starts, not at once.
        CancelInvoke("OnRaceSnapshotFinish");
        Invoke("OnRaceSnapshotFinish", 0.3f);
    }

    protected override void OnNotifySnapshotClose()
    {
        base.OnNotifySnapshotClose();

        // Undoes OnRaceSnapshotFinish: resumes the race and sets the countdown animator back to
        // normal speed.
        mRaceManager.Resume();
        mCountdownAnimationReceiver.GetComponent<Animator>().speed = 1f;
    }

    //-------------------------------------------------------//
    //                  Private methods
    //-------------------------------------------------------//

    /// <summary>
    /// 初始化比賽系統
    /// </summary>
    protected void InitializeRace()
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject Art = GameObject.Find("Art");

        // Both the race manager and the button visibility follow this flag; the buttons stay
        // hidden until eNewbieTutorialFinish arrives.
        mIsNewbieTutorial = Singleton<GameProgressData>.Instance.GetRaceNewbieTutorial();

        // 返回比赛管理对象
        mRaceManager = WJUtils.FindGameObjectByName(Art, "RaceManager").GetComponent<RaceManager>();
        mRaceManager.Ready(mIsNewbieTutorial);
        mRaceManager.onRaceManagerCallback += OnRaceManagerCallback;

        // 获取玩家对象 并绑定事件方法 用于随时刷新显示人物的金币
        RunnerEntity playerRunner = mRaceManager.runnerEntityManager.GetRunnerEntityByIndex(mRaceManager.referenceSplineMotionIndex);
        // Only the player's runner is subscribed, so coin pickups by other runners never change
        // the label.
        playerRunner.onChangeAttributes += OnChangeAttributes;

        // Countdown倒计时
        mCountdownAnimationReceiver = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "Countdown").GetComponent<CountdownAnimationReceiver>();
        mCountdownAnimationReceiver.onCountdownFinish += OnCountdownFinish;
        // Hidden until the StartActionFinish event; the end of its animation calls
        // OnCountdownFinish.
        mCountdownAnimationReceiver.gameObject.SetActive(false);

        // 有几个Runner
        mTotalRunningRunner = mRaceManager.runnerEntityManager.TotalRunnerCount;

        // 进度条
        mRaceProgressBar = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "RaceProgressBar").GetComponent<RaceProgressBar>();
        // Fires as each runner reaches the end; OnRunnerProgressFinish turns these calls into
        // places.
        mRaceProgressBar.RunnerProgressFinish += OnRunnerProgressFinish;
        mRaceProgressBar.gameObject.SetActive(false);

        for (int i = 0; i < mTotalRunningRunner; i++)
        {
            RunnerEntity currRunnerEntity = mRaceManager.runnerEntityManager.GetRunnerEntityByIndex(i);

            if (mRaceManager.referenceSplineMotionIndex == i)
            {
                // Each runner needs a P007Horse child; the player's horse keeps its preset look,
                // while the opponents' horses are randomized.
                P007Horse tmpPendentHorse = currRunnerEntity.gameObject.GetComponentInChildren<P007Horse>();
                tmpPendentHorse.OnHorse = true;
                tmpPendentHorse.NeedRandomDress = false;

                mRaceProgressBar.AddListenerRunner(currRunnerEntity, "rate_me", 5, Vector3.zero);
            }
            else
            {
                P007Horse tmpPendentHorse = currRunnerEntity.gameObject.GetComponentInChildren<P007Horse>();
                tmpPendentHorse.OnHorse = true;
                tmpPendentHorse.NeedRandomDress = true;

                mRaceProgressBar.AddListenerRunner(currRunnerEntity, "rate_other", i, Vector3.zero);
            }
        }

        // 金币显示区域
        mCoinsLabel = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "CoinsCount").GetComponent<UILabel>();
        // The coin total is held only in this label's text; OnChangeAttributes and the result
        // dialog parse it back as an int.
        mCoinsLabel.text = "0";

        // Race 镜头
        mCameraRace = WJUtils.FindGameObjectByNameInAllChildren(Art, "Camera").GetComponent<Camera>();
        // The race camera stays off until MaskExit, so only the intro camera renders at first.
        mCameraRace.enabled = false;
    }

    /// <summary>
    /// 初始化比赛前的演出
    /// </summary>
    protected void InitializeStartAction()
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject Art = GameObject.Find("Art");

        // 开场演出系统
        mCameraStartAction = WJUtils.FindGameObjectByNameInAllChildren(Art, "StartActionCamera").GetComponent<Camera>();
        mCameraStartAction.enabled = true;
        // The intro animation reports its events here; OnStartActionFinish matches them by name.
        mCameraStartAction.GetComponent<RootAnimationReceiver>().eventCallBack += OnStartActionFinish;

        // StartAction动画中的显示model
        mHorseStartObj = WJUtils.FindGameObjectByNameInAllChildren(Art, "HorseRoot");
        mPrincessStartObj = WJUtils.FindGameObjectByNameInAllChildren(Art, "princessRoot");

        // UI大小遮罩
        mMaskPanel = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "MaskPanel").GetComponent<MaskPanel>();
        // Clear at first; MaskEnter fades it to black and MaskExit fades it back to clear.
        mMaskPanel.SetMaskColor(Color.clear);

        // Pause按钮 和 相机按钮
        mPauseBtn = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "PauseBtn").GetComponent<UIButton>();
        mCameraBtn = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "CameraBtn").GetComponent<UIButton>();
        mPauseBtn.gameObject.SetActive(false);
        mCameraBtn.gameObject.SetActive(false);

        // Skip gets a DragObject at runtime, with no touch move or rotate effect and no dragging,
        // so it works as a plain tap target.
        mSkip = GameObject.Find("Skip").AddComponent<DragObject>();
        mSkip.OnClick += OnSkipClick;
        mSkip.TouchEffectRotationBy = Vector3.zero;
        mSkip.TouchEffectPositionBy = Vector3.zero;
        mSkip.CanDragMove = false;

        // 初始状态是不显示  使用Dotween控制
        UISprite skipDotween = mSkip.GetComponent<UISprite>();
        // The object stays active; only the alpha tweens in ShowSkip and HideSkip make it appear
        // or vanish.
        skipDotween.alpha = 0;

        mStartEvenCover = GameObject.Find("EventCover").GetComponent<DragObject>();
        // Each tap on the cover toggles the Skip button between shown and hidden.
        mStartEvenCover.OnTouchBegin += delegate(DragObject sender)
        {
            if (mIsShowSkip)
            {
                HideSkip();
            }
            else
            {
                ShowSkip();
            }

            sender.RemoveEventFocus();

            return false;
        };

        mStartEvenCover.gameObject.SetActive(false);
    }

    protected void ShowSkip()
    {
        mIsShowSkip = true;

        UISprite sp = mSkip.GetComponent<UISprite>();

        // Kills tweens with id sp without completing them, then starts a new one under the same
        // id, so quick taps never leave two tweens driving alpha. Example: a tap while a hide fade
        // is at 0.4 fades from 0.4 to 1 over 0.15 s.
        DOTween.Kill(sp, false);
        DOTween.To(delegate()
            {
                return sp.alpha;
            },
                    delegate(float value)
            {
                sp.alpha = value;
            }, 1, 0.15f).SetEase(Ease.Linear).SetId(sp);
    }

    protected void HideSkip()
    {
        mIsShowSkip = false;

        UISprite sp = mSkip.GetComponent<UISprite>();

        // Same kill-then-tween pattern as ShowSkip, fading alpha to 0.
        DOTween.Kill(sp, false);
        DOTween.To(delegate()
        {
            return sp.alpha;
        },
                delegate(float value)
        {
            sp.alpha = value;
        }, 0, 0.15f).SetEase(Ease.Linear).SetId(sp);
    }

    protected bool OnSkipClick(DragObject sender)
    {
        // A null sender lets code call this without the click sound.
        if (sender != null)
        {
            Common.PlaySoundEffect("Common:button");
        }

        HideSkip();

        // Disabled now and destroyed after 0.3 s, which leaves time for the 0.15 s fade that
        // HideSkip started.
        mSkip.enabled = false;
        Destroy(mSkip.gameObject, 0.3f);
        if (mStartEvenCover)
        {
            Destroy(mStartEvenCover.gameObject);
        }
        mStartEvenCover = null;

        // Skip timeline: fade to black now, MaskExit after 1 s through OnMaskExit,
        // StartActionFinish 1 s after that; the intro camera animator is frozen where it stands.
        OnStartActionFinish("MaskEnter");
        mCameraStartAction.GetComponent<Animator>().speed = 0;

        // 干掉粒子
        GameObject startParticle = GameObject.Find("P007StartParticle");
        Destroy(startParticle);
        Invoke("OnMaskExit", 1);

        return false;
    }

    protected void OnMaskExit()
    {
        // Schedules the parameterless overload one second later, so the countdown appears after
        // the 1 s fade back in.
        Invoke("OnStartActionFinish", 1);

        OnStartActionFinish("MaskExit");
    }

    // 这个函数目的是为了虚拟镜头文件可以和它关联
    protected void OnStartActionFinish()
    {
        OnStartActionFinish("StartActionFinish");
    }

    /// <summary>
    /// 初始化Bonus 積分
    /// </summary>
    protected void InitializeBonusPanel()
    {
        GameObject uiRoot = GameObject.Find("UI Root");

        mBonusUIPanelObj = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "BonusPanel");
        mBonusUIPanelObj.SetActive(false);

        mAddParticleList = new List<GameObject>();

        string bonusPointsState = Singleton<GameProgressData>.Instance.GetRaceBonusPointsState();
        // With no stored state the bars keep their prefab look and mAddParticleList stays empty.
        if (bonusPointsState == string.Empty)
        {
            return;
        }

        // Comma-separated groups of page|flag, with group i driving BonusProgressBar_i. Example:
        // 3|1,5|0 fills bar 0 with icon PageNumber3_on and empties bar 1 with icon
        // PageNumber5_off.
        string[] bonusStateGroup = bonusPointsState.Split(',');
        for (int i = 0; i < bonusStateGroup.Length; i++)
        {
            string[] dressState = bonusStateGroup[i].Split('|');

            GameObject bonusProgressBarObj = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "BonusProgressBar_" + i);
            BonusProgressBar bonusProgressBar = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "BonusProgressBar_" + i).GetComponent<BonusProgressBar>();
            UISprite iconSprite = WJUtils.FindGameObjectByName(bonusProgressBarObj, "Icon").GetComponent<UISprite>();

            if (dressState[1] == "1")
            {
                bonusProgressBar.SetCurProgressBarValue(1);
                mAddParticleList.Add(WJUtils.FindGameObjectByName(bonusProgressBarObj, "AddParticle"));

                iconSprite.spriteName = "PageNumber" + dressState[0] + "_on";
            }
            else
            {
                bonusProgressBar.SetCurProgressBarValue(0);

                iconSprite.spriteName = "PageNumber" + dressState[0] + "_off";
            }
        }
    }

    /// <summary>
    /// 开场动画播完后 -> 倒計時動畫
    /// </summary>
    protected void OnStartActionFinish(string eventName)
    {
        // Event names come from the intro animation or the skip path; any other name does nothing.
        if (eventName == "StartActionFinish")//动画播完事件
        {
            // 播还原音乐
            Common.PlaySoundEffect("P007:003");

            mCountdownAnimationReceiver.gameObject.SetActive(true);
        }
        else if (eventName == "MaskEnter")
        {
            mMaskPanel.MaskAction(new Color(0, 0, 0, 1), 1, null);
        }
        else if (eventName == "MaskExit")// start动画播放完毕倒计时香开始之前的间隙帮助
        {
            // Camera 切换
            mCameraStartAction.enabled = false;
            mHorseStartObj.SetActive(false);
            mPrincessStartObj.SetActive(false);
            mCameraRace.enabled = true;

            mMaskPanel.MaskAction(new Color(0, 0, 0, 0), 1, null);

            // The runners hidden in SuperStart appear here, behind the black mask.
            mRaceManager.runnerEntityManager.gameObject.SetActive(true);

            // 顯示 pause按鈕和截屏按鈕
            if (mIsNewbieTutorial == false)
            {
                mPauseBtn.gameObject.SetActive(true);
                mCameraBtn.gameObject.SetActive(true);
            }

            // 開啟 ProgressBar顯示
            mRaceProgressBar.gameObject.SetActive(true);

            //Fevor 狀態進度條
            mBonusUIPanelObj.SetActive(true);

            if (mStartEvenCover)
            {
                Destroy(mStartEvenCover.gameObject);
            }
            mStartEvenCover = null;

            // 如果开场动画在显示skip按钮
            if (mSkip)
            {
                // mSkip tests false once Unity has destroyed it, as on the skip path 0.3 s after
                // the click, so this only runs when the intro reached MaskExit by itself.
                HideSkip();
            }
        }
    }

    protected void OnRaceSnapshotFinish()
    {
        // Runs 0.3 s after DoSnapshot; OnNotifySnapshotClose undoes both steps.
        mRaceManager.Pause();
        mCountdownAnimationReceiver.GetComponent<Animator>().speed = 0;
    }

    /// <summary>
    /// 倒數計時動畫結束 開始比賽
    /// </summary>
    protected void OnCountdownFinish()
    {
        // 隐藏倒计时动画
        mCountdownAnimationReceiver.gameObject.SetActive(false);

        mRaceManager.StartGo();

        // 开始进度条 参数为赛跑长度 按照分段赛跑轨道累加出来的
        mRaceProgressBar.Start(mRaceManager.trackSegmentManager.GetTotalTrackSegmentDistance());
    }

    /// <summary>
    /// 跑者到了最终点 
    /// </summary>
    protected void OnRunnerProgressFinish(int runnerIndex)
    {
        mRaceManager.RunnerFinish(runnerIndex);

        // Counts every finisher, the player included. Example: two opponents finish, then the
        // player, so the count is 3 when OnRaceProgressBarFinish runs.
        mRaceResultRanking++;

        if (mRaceManager.referenceSplineMotionIndex == runnerIndex)
        {
            OnRaceProgressBarFinish();
        }
    }

    protected void OnRaceProgressBarFinish()
    {
        // Place 1 plays one sound and any other place a different one; P007:008 plays in both
        // cases.
        if (mRaceResultRanking == 1)
        {
            Common.PlaySoundEffect("P007:004");
        }
        else
        {
            Common.PlaySoundEffect("P007:005");
        }

        Common.PlaySoundEffect("P007:008");

        RaceAccountsDialog.ShowDialog(this, int.Parse(mCoinsLabel.text), mRaceResultRanking, mAddParticleList);

        if(WJUtils.IsAdsVisible())
        {
            WJUtils.HideAds();
        }

        // Stops coin counting in OnChangeAttributes; the runners are destroyed 1.5 s later, while
        // the dialog is shown.
        mRaceProgressBar.IsRunning = false;
        Invoke("DestroyUnnecessaryResources", 1.5f);
    }

    protected void DestroyUnnecessaryResources()
    {
        for (int i = 0; i < mRaceManager.runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity tempRunner = mRaceManager.runnerEntityManager.GetRunnerEntityByIndex(i);

            // Each runner is removed at once, before the race manager frees its own resources.
            DestroyImmediate(tempRunner.gameObject);
        }

        mRaceManager.DestroyUnnecessaryResources();
    }

    protected void OnRaceManagerCallback(RaceManager.E_RaceManagerEvent eventType)
    {
        if (eventType == RaceManager.E_RaceManagerEvent.eNewbieTutorialFinish)
        {
            mIsNewbieTutorial = false;
            mPauseBtn.gameObject.SetActive(true);
            mCameraBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 获取玩家金币 进度进展
    /// </summary>
    protected void OnChangeAttributes(RunnerEntity runnerEntity, RunnerEntity.E_RunnerColliderEvent eventType, float value)
    {
        if (eventType == RunnerEntity.E_RunnerColliderEvent.eCoin)
        {
            if (mRaceProgressBar.IsRunning == true)
            {
                // Only whole coins count, because the cast truncates value. Example: label 12 and
                // value 5.0 give 17; pickups before the bar starts or after the player finishes
                // are ignored.
                mCoinsLabel.text = (int.Parse(mCoinsLabel.text) + (int)value).ToString();
            }
        }
        else if (eventType == RunnerEntity.E_RunnerColliderEvent.eFinishLine)
        {
        }
    }


    /// <summary>
    /// 点击Pause按钮
    /// </summary>
    protected void OnClickPause()
    {
        // Freezes the race and the countdown animator; only a callback state of 1 undoes this.
        mRaceManager.Pause();
        mCountdownAnimationReceiver.GetComponent<Animator>().speed = 0;
        PauseDialog.ShowDialog(this, OnPauseDialogCallBack);
    }

    protected void OnPauseDialogCallBack(int state)
    {
        if (state == 1)
        {
            mRaceManager.Resume();
            mCountdownAnimationReceiver.GetComponent<Animator>().speed = 1f;
        }
    }

    protected GameObject CreateRandomPerson(GameObject parentGameObject)
    {
        GameObject person = null;
        // A result of 0 gives a princess on horseback; any other value gives a prince.
        int random = WJUtils.RandomInt(2);

        if (random == 0)
        {
            person = WJUtils.InstantiatePrefab("Entities/RaceScene/Models/princess", parentGameObject);
            P007Princess tempPrincess = person.GetComponent<P007Princess>();
            tempPrincess.OnHorse = true;
            tempPrincess.NeedRandomDress = true;
        }
        else
        {
            person = WJUtils.InstantiatePrefab("Entities/RaceScene/Models/prince", parentGameObject);
            P007Prince tempPrince = person.GetComponent<P007Prince>();
            tempPrince.NeedRandomDress = true;
        }

        return person;
    }

    protected GameObject CreatePlayer(GameObject parentGameObject)
    {
        GameObject player = WJUtils.InstantiatePrefab("Entities/RaceScene/Models/princess", parentGameObject);

        P007Princess tempPrincess = player.GetComponent<P007Princess>();
        tempPrincess.OnHorse = true;
        // The player keeps the prefab's dress instead of a random template.
        tempPrincess.NeedRandomDress = false;

        return player;
    }
}
