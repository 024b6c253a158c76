/*
 * Drives the horse training mini-game. After loading it shows the level dialog, and the chosen
 * level's TrainingTemplate configures spawning and scoring. A help dialog and a countdown follow,
 * and the end of the countdown sets Animator parameters that start the horse. From then on, the
 * animator's phase events reaching OnAniCallBack enable or disable the TouchNodeManager. Each
 * graded touch reaching OnTouchNodeCallback shows feedback and tells the trainer whether the next
 * obstacle succeeds. Each successful obstacle flies a heart worth 1/RightTotal of the progress
 * bar, plus coins; a full bar ends training, and the salute shows the Next button.
 */
using System;
using UnityEngine;

public class P006Scene : PMiniGame
{
    protected TrainerEntity mTrainerEntity;
    protected TouchNodeManager mTouchNodeManager;
    protected int mRightTotal;
    protected int mWrongTotal;
    /// <summary>
    /// Right and wrong touches within the current obstacle phase; both are reset when a success or
    /// failure animation ends.
    /// </summary>
    protected int mTouchRightCount; 
    protected int mTouchWrongCount; 
    /// <summary>
    /// Share of wrong touches at or above which the next obstacle is set to fail.
    /// </summary>
    protected float mPhasesFailureRate;
    protected float mEachProgressIntegral;
    protected int mGetCoinsCount;
    protected GameObject mParticleRoot;
    protected CountdownAnimationReceiver mCountdownAnimationReceiver;//Countdown触发类

    void Update()
    {

    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        PlayerCoins.CreateCoinsLabel();//金币固定显示在左上角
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
        TrainingLevelDialog.ShowDialog(SelectedLevel);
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
        return PageNumber.P006;
    }

    protected override void DoSnapshot()
    {
        base.DoSnapshot();
        // Cancelling first keeps repeated snapshots down to one pending freeze, which runs 0.3 s
        // later.
        CancelInvoke("OnTrainingSnapshotFinish");
        Invoke("OnTrainingSnapshotFinish", 0.3f);
    }

    protected override void OnNotifySnapshotClose()
    {
        base.OnNotifySnapshotClose();
        // Undoes OnTrainingSnapshotFinish by restoring normal speed and resuming the touch-node
        // tweens.
        mTrainerEntity.SetAnimatorSpeed(1f);
        mTouchNodeManager.Resume();
        mCountdownAnimationReceiver.GetComponent<Animator>().speed = 1f;
    }

    protected override void OnClickNextBtn()
    {
        GotoScene(PageNumber.P002.ToString(), "LoadingScene");
        OnExit();
    }
    

    #region 组件方法----------------------------------------------------------------------
    protected void Initialize()
    {
        GameObject uiRoot = GameObject.Find("UI Root");
        GameObject art = GameObject.Find("Art");

        // Objects are looked up by name under UI Root and Art, so these names must exist in the
        // scene.
        this.mTouchNodeManager = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "TouchNodeManager").GetComponent<TouchNodeManager>();
        mTouchNodeManager.onTouchNodeCallback += OnTouchNodeCallback;
        mTouchNodeManager.SetStage(0);

        mTrainerEntity = WJUtils.FindGameObjectByNameInAllChildren(art, "HorseRoot").GetComponent<TrainerEntity>();
        mTrainerEntity.onAniCallBack += OnAniCallBack;

        mTouchRightCount = 0;
        mTouchWrongCount = 0;

        this.mParticleRoot = art;

        mCountdownAnimationReceiver = WJUtils.FindGameObjectByNameInAllChildren(uiRoot, "Countdown").GetComponent<CountdownAnimationReceiver>();
        mCountdownAnimationReceiver.onCountdownFinish += OnCountdownFinish;
        // The countdown stays hidden until OnHelpFinish shows it.
        mCountdownAnimationReceiver.gameObject.SetActive(false);

        OpenTheMultiTouch();
    }
    
    /// <summary>
    /// Freezes the horse animator, the touch nodes and the countdown while a snapshot is shown.
    /// </summary>
    protected void OnTrainingSnapshotFinish()
    {
        mTrainerEntity.SetAnimatorSpeed(0f);
        mTouchNodeManager.Pause();
        mCountdownAnimationReceiver.GetComponent<Animator>().speed = 0f;
    }
    #endregion

    #region 业务逻辑----------------------------------------------------------------------
    protected void LoadConfig(int level)
    {
        TrainingTemplate temp = TrainingTemplate.Tem("Training_" + level);
        mTouchNodeManager.spawnSingleProbability = temp.SingleProbability;
        mTouchNodeManager.spawnDoubleProbability = temp.DoubleProbability;
        mTouchNodeManager.spawnTouchNodeIntervalRange = WJUtils.ParsePositionString(temp.TouchNodeIntervalRange);
        this.mRightTotal = temp.RightTotal;
        this.mWrongTotal = temp.WrongTotal;
        this.mPhasesFailureRate = temp.PhasesFailureRate;
        this.mGetCoinsCount = temp.GetCoins;
        // Worked example: a RightTotal of 5 gives 0.2, so five successful obstacles fill the bar.
        this.mEachProgressIntegral = 1f / mRightTotal;
    }

    protected void SelectedLevel(int level)
    {
        LoadConfig(level);
        Common.PlaySoundEffect("P006:001");
        // OnHelpFinish is passed to the dialog as its callback, and the flow continues there.
        TrainingHelpDialog.ShowDialog(OnHelpFinish);
    }

    protected void OnHelpFinish()
    {
        Common.ShowAds(mAdPos);
        CheckAdTimer();
        mCountdownAnimationReceiver.gameObject.SetActive(true);
    }

    protected void OnCountdownFinish()
    {
        mCountdownAnimationReceiver.gameObject.SetActive(false);
        // TrainingType 0 and Progress 1 hand control to the Animator, whose state changes then
        // arrive in OnAniCallBack.
        mTrainerEntity.SetAnimatorParameter("TrainingType", 0);
        mTrainerEntity.SetAnimatorParameter("Progress", 1);
    }

    protected void OnAniCallBack(P006AnimatorStateMachine.E_P006HorseAniType aniType, string animatorState)
    {
        if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingFailureBegin)
        {
            Common.PlaySoundEffect("P006:003");
            // No new touches are allowed while the failure animation plays.
            mTouchNodeManager.SetTouchNodeManagerEnable(false);
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingReadyEnd)//开始训练
        {
            mTrainerEntity.SetSplineMotion(true);
            mTrainerEntity.ResetCamaraRecordPoint();
            // Touch nodes are re-enabled only while training is unfinished.
            if (!mTrainerEntity.GetTrainingFinish())
            {
                mTouchNodeManager.SetTouchNodeManagerEnable(true);
            }
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingSuccessBegin)//单个动作成功动画开始
        {
            Common.PlaySoundEffect("P006:002",0.5f);
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingSuccessEnd)
        {
            // The counts start fresh for the next obstacle.
            mTouchWrongCount = 0;
            mTouchRightCount = 0;

            GameObject horseModel = mTrainerEntity.GetHorseModel();
            Vector3 position = WJUtils.FindGameObjectByNameInAllChildren(horseModel, "SpecialNames").transform.position;
            // The horse point goes from world to screen through the main camera, then from screen
            // to NGUI world through the UI camera, so the heart and coins start over the horse on
            // the UI layer. The coin count is GetCoins/10 truncated, e.g. 25 gives 2.
            position = Camera.main.WorldToScreenPoint(position);
            position = UICamera.mainCamera.ScreenToWorldPoint(position);
            FlyHeart.CreateHeart(position, mEachProgressIntegral, delegate(float barValue)
            {
                // The callback receives the bar's value; the first time it reaches 1, touches stop
                // and training is marked finished.
                if (barValue >= 1f && !mTrainerEntity.GetTrainingFinish())
                {
                    mTouchNodeManager.SetTouchNodeManagerEnable(false);
                    mTrainerEntity.SetTrainingFinish(true);
                }
            });
            /// 吸金币
            FlyCoins.CreateCoins(position, PlayerCoins.Instance.coinsIconTF.position, (int)(mGetCoinsCount/10f),
                Vector3.one * 0.5f, PlayerCoins.Instance.gameObject, null);

        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingFailureEnd)
        {
            mTouchWrongCount = 0;
            mTouchRightCount = 0;
            mTrainerEntity.SetSplineMotion(true);
            mTrainerEntity.ResetRecord();
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingFinishBegin)
        {
            ParticleSystem particle = Common.ShowParticles("Particles/p006/end", mTrainerEntity.gameObject, true, true);
            Common.PlaySoundEffect("P006:005");
            ShowNextButton();
        }
    }

    protected void OnTouchNodeCallback(GameObject touchNode, TouchNodeManager.E_TouchGrade grade)
    {
        UIEffectDispose(touchNode, grade);
        AnimatorDispose(grade);

    }

    protected void AnimatorDispose(TouchNodeManager.E_TouchGrade grade)
    {
        // eDestroy counts as a wrong touch here, the same as a miss.
        if (grade == TouchNodeManager.E_TouchGrade.eMiss || grade == TouchNodeManager.E_TouchGrade.eDestroy)
        {
            mTouchWrongCount++;
            float total = (mTouchWrongCount + mTouchRightCount);
            // Worked example with a rate of 0.5: one right touch then one miss gives 1/2 = 0.5, so
            // the next obstacle is set to fail (0). total is a float, so this is not integer
            // division.
            if ((mTouchWrongCount / total) >= mPhasesFailureRate)
            {
                mTrainerEntity.SetNextObstacleState(0);
            }
        }
        else if (grade == TouchNodeManager.E_TouchGrade.eGood || grade == TouchNodeManager.E_TouchGrade.ePerfect)
        {
            mTouchRightCount++;
            float total = (mTouchWrongCount + mTouchRightCount);
            // A right touch sets success (1) only while the wrong share stays below the rate, so
            // within one phase it can reverse an earlier failure decision.
            if ((mTouchWrongCount / total) < mPhasesFailureRate)
            {
                mTrainerEntity.SetNextObstacleState(1);
            }
        }
    }

    protected void UIEffectDispose(GameObject touchNode, TouchNodeManager.E_TouchGrade grade)
    {
        // eDestroy matches none of these branches, so touchNode is not read for it.
        if (grade == TouchNodeManager.E_TouchGrade.eMiss)
        {
            Common.PlaySoundEffect("P006:007");
            // Every grade spawns the same prefab under UI Root at the touched icon, each with a
            // different label key.
            GameObject effect = WJUtils.InstantiatePrefab("Entities/P006/Prefab/TouchGradeEffect", GameObject.Find("UI Root"));
            effect.GetComponentInChildren<LabelAdapter>().Reset("TouchGrade_Miss");
            effect.transform.position = touchNode.transform.position;
        }
        else if (grade == TouchNodeManager.E_TouchGrade.eGood)
        {
            GameObject effect = WJUtils.InstantiatePrefab("Entities/P006/Prefab/TouchGradeEffect", GameObject.Find("UI Root"));
            effect.GetComponentInChildren<LabelAdapter>().Reset("TouchGrade_Good");
            effect.transform.position = touchNode.transform.position;
        }
        else if (grade == TouchNodeManager.E_TouchGrade.ePerfect)
        {
            GameObject effect = WJUtils.InstantiatePrefab("Entities/P006/Prefab/TouchGradeEffect", UnityEngine.GameObject.Find("UI Root"));
            effect.GetComponentInChildren<LabelAdapter>().Reset("TouchGrade_Perfect");
            effect.transform.position = touchNode.transform.position;
        }

        if (grade == TouchNodeManager.E_TouchGrade.eGood || grade == TouchNodeManager.E_TouchGrade.ePerfect)
        {
            Common.PlaySoundEffect("P006:006");
            // The right-touch particles are shown under Art and then moved to the icon's position.
            ParticleSystem particle = Common.ShowParticles("Particles/p006/right", mParticleRoot, true, false);
            particle.transform.position = touchNode.transform.position;
        }
    }
    #endregion
}
