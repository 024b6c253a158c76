/**
 *  注释：赛马中的个体（一匹马）
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using System.Linq;

/// <summary>
/// Ties one horse's spline movement, collision reactions, animation, sound and pickup effects
/// together. Events from both RunnerCollider and MagnetDistrictCollider are routed into
/// TriggerRunnerCollider.
/// </summary>
public class RunnerEntity : MonoBehaviour
{
    //初始是否能触碰道具
    public bool initCanTriggerProp;
    //初始是否能触碰金币
    public bool initCanTriggerCoin;
    //初始是否能触碰障碍物
    public bool initCanTriggerObstacle;

    /// <summary>
    /// When true, Update keeps a running sound going while the run state is set, with its volume
    /// following speed. Jump swaps that sound for a jump sound. When false, this runner plays
    /// neither.
    /// </summary>
    public bool playSoundEnable;

    /// <summary>
    /// Raised from TriggerRunnerCollider for coins, power, unshielded obstacle hits, the finish
    /// line and the devil prop. Value carries a number only for eCoin, parsed from the collider's
    /// string; for the other events it stays 0.
    /// </summary>
    public delegate void ChangeAttributes(RunnerEntity runnerEntity, E_RunnerColliderEvent eventType, float value = 0);
    public event ChangeAttributes onChangeAttributes;

    /// <summary>
    /// 马匹动作枚举
    /// </summary>
    public enum E_RunnerAnimation
    {
        eIdle = 0,      //待机
        eRun = 1,       //奔跑
        eJump = 2,      //跳跃
    }

    public enum E_RunnerColliderEvent
    {
        eCoin,                      //触碰金币
        ePower,                     //触碰体力

        eSurfaceObstacle,           //触碰地面障碍物发生碰撞
        eJumpObstacle,              //触碰跳跃障碍物发生碰撞
        eHighObstacle,              //触碰高障碍物发生碰撞
  
        eFinishLine,                //触碰终点线

        eQuickProp,                 //触碰道具-加速
        eMagnetProp,                //触碰道具-磁铁
        eShieldProp,                //触碰道具-防护罩
        eDevilProp,                 //触碰道具-死亡后不再减速

        eQuickFinish,               //加速过程结束
        eMagnetFinish,              //磁铁过程结束
        eShieldFinish,              //防护罩过程结束
        eDevilFinish,               //死亡后不再减速过程结束

        eRunnerCollider,            //马与马碰撞
    }

    /// <summary>
    /// Shared signature of the RunnerCollider and MagnetDistrictCollider callbacks. Value means
    /// different things per event: a numeric string for eCoin, and a "particle|sound" pair for
    /// obstacles, as read by PlayObstacleParticleAndSound.
    /// </summary>
    public delegate void RunnerColliderCallback(E_RunnerColliderEvent eventType, string value = "");

    //路径间距离，用于计算单圈相对长度
    protected float mRunnerSpace = 3.0f;
    /// <summary>
    /// Lane spacing used by Turn. Lane index i is offset sideways by RunnerSpace * (i - 1), so with
    /// the default 3.0 the lanes 0, 1 and 2 sit at x = -3, 0 and +3.
    /// </summary>
    public float RunnerSpace
    {
        get
        {
            return mRunnerSpace;
        }

        set
        {
            mRunnerSpace = value;
        }
    }

    //是否在新手教学中
    protected bool mIsNewbieTutorial = false;
    public bool isNewbieTutorial
    {
        get
        {
            return mIsNewbieTutorial;
        }

        set
        {
            mIsNewbieTutorial = value;
        }
    }

    //正常最快
    public float normalMaxSpeed = 25.0f;
    /// <summary>
    /// Speed the quick prop eases to in 0.5 s, while normalMaxSpeed is eased to over 1.5 s.
    /// slowSpeed is the speed that obstacle and horse-to-horse hits drop the horse to.
    /// </summary>
    public float quickPropSpeed = 35.0f;
    //慢速
    public float slowSpeed = 5.0f;

    //自动摄像机
    [HideInInspector]
    public UnityStandardAssets.Cameras.AutoCam autoCam;

    //动画器
    protected Animator mRunnerAnimator;
    protected Animator mPersonAnimator;

    //样条组件
    protected SplineMotion mSplineMotion;

    //样条赛道到达终点的圈数
    protected int mSplineFinishCount = 0;
    //当前赛道轨迹
    protected int mCurSplinePathIndex = 0;
    protected int mCurrentTrackSegmentIndex = 0;

    //整个马的模型
    protected GameObject mRunnerModel;
    //穿衣服的人的模型
    protected GameObject mPersonModel;
    //马身上的碰撞自身体积
    protected RunnerCollider mRunnerCollider;
    //磁铁道具，马身上的碰撞范围
    protected MagnetDistrictCollider mMagnetDistrictCollider;
    //智能模块
    protected IntelligentModule mIntelligentModule;

    //道具特效挂点
    protected Transform mObstacleParticleBone;
    //加速道具特效
    protected GameObject mQuickEffect;

    public event IntelligentModule.IntelligentTip onIntelligentTip;

    /// <summary>
    /// Builds everything the runner uses, so no other method should run before Awake. The
    /// SplineMotion is added here, which is why RunnerEntityManager.Start can subscribe through
    /// GetSplineMotion.
    /// </summary>
    void Awake()
    {
        mSplineMotion = gameObject.AddComponent<SplineMotion>();
        mSplineFinishCount = 0;
        mCurSplinePathIndex = 0;
        mCurrentTrackSegmentIndex = 0;

        //实例化马的模型
        mRunnerModel = WJUtils.FindGameObjectByName(gameObject, "Horse");
        mRunnerModel.AddComponent<P007Horse>();
        //添加腿的碰撞体积
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_1", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 L Foot"));
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_1", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 R Foot"));
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_1", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 L Finger0"));
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_1", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 R Finger0"));
        //添加身体碰撞体积
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_0", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 Spine1"));
        // Collider prefabs are parented under named bones of the horse rig, so the hit volumes
        // move with the animation. The model must contain every one of these bone names.
        WJUtils.InstantiatePrefab("Entities/RaceScene/Prefab/HorseCollider_2", WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Bip001 Head"));

        //获取动画器
        mRunnerAnimator = mRunnerModel.GetComponent<Animator>();
        //添加马碰撞体积组件
        mRunnerCollider = mRunnerModel.AddComponent<RunnerCollider>();
        //设置马发生碰撞的开关状态
        mRunnerCollider.canTriggerProp = initCanTriggerProp;
        // The initCanTrigger* values are copied only here, so changing them after Awake does not
        // reach the collider.
        mRunnerCollider.canTriggerCoin = initCanTriggerCoin;
        mRunnerCollider.canTriggerObstacle = initCanTriggerObstacle;
        ////////////添加马碰撞体积回调
        mRunnerCollider.onRunnerColliderCallback += TriggerRunnerCollider;
        // TriggerRunnerCollider receives body-collider events here and magnet-district events
        // below, so both sources share one handler. Obstacle and prop particles are parented under
        // this "Particles" node.
        mObstacleParticleBone = WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Particles").transform;
        GameObject effect = GameObject.Find("Art");
        // The quick-prop effect is looked up under the scene object named "Art" rather than under
        // this horse's model.
        mQuickEffect = WJUtils.FindGameObjectByNameInAllChildren(effect, "QuickEffect");

        //获取追踪结点
        GameObject addition = WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "Addition");
        //添加磁铁碰撞范围
        mMagnetDistrictCollider = WJUtils.FindGameObjectByName(addition, "MagnetDistrict").GetComponent<MagnetDistrictCollider>();
        //添加马碰撞体积回调 用于磁铁道具
        mMagnetDistrictCollider.onRunnerColliderCallback += TriggerRunnerCollider;

        //添加智能手势组件
        mIntelligentModule = WJUtils.FindGameObjectByName(gameObject, "IntelligenceCollider").GetComponent<IntelligentModule>();
        // The module is given this runner before any tips arrive. Its tips are re-raised through
        // this class's onIntelligentTip event.
        mIntelligentModule.Init(this);
        mIntelligentModule.onIntelligentTip += OnIntelligentTip;
    }

    void Start()
    {
    
    }

    /// <summary>
    /// The animators get the spline speed as "Speed" every frame, so their idle and run blending
    /// follows the actual movement speed.
    /// </summary>
    void Update()
    {
        //1速度<-->2待机动画
        mRunnerAnimator.SetFloat("Speed", mSplineMotion.speed);
        if (null != mPersonAnimator)
        {
            mPersonAnimator.SetFloat("Speed", mSplineMotion.speed);
        }
        //3播放续航
        if (this.playSoundEnable && mRunnerAnimator.GetInteger("State") == (int)E_RunnerAnimation.eRun)
        {
            var soundInfo = Common.FindSoundEffect("P007:020");
            float speed = mRunnerAnimator.GetFloat("Speed");
            // Volume is 0 below normalMaxSpeed - 5, which is 20 with the defaults. At or above
            // that it is speed * 0.034, so 25 gives 0.85 and the quick speed of 35 gives 1.19.
            float volume = 0;
            if (speed >= normalMaxSpeed - 5)
            {
                volume = mRunnerAnimator.GetFloat("Speed") * 0.034f;
            }

            // If no playing instance is found for the key, the sound is started with the computed
            // volume. Otherwise only the existing source's volume changes, so the sound is not
            // restarted every frame.
            if (null == soundInfo)
            {
                Common.PlaySoundEffect("P007:020", 0, true, volume);
            }
            else
            {
                soundInfo.Source.volume = volume;
            }
        }
    }

    //改变马的赛道轨迹
    protected void TurnSplinePath(int turnSplinePathIndex, Vector3 positionOffset)
    {
        // Only the lane index and the offset change, and the offset eases over 0.5 s. SplineMotion
        // keeps adding positionOffset to the spline position, so the horse slides across lanes
        // while still running.
        mCurSplinePathIndex = turnSplinePathIndex;
        //改变位置偏移量动画
        mSplineMotion.ChangePositionOffsetTween(positionOffset, 0.5f);
    }

    //改变马的骨架的角度（看上去像马在转圈）
    protected void TurnBody(float yDegrees)
    {
        // Kills any unfinished lean with the same id, so quick repeated turns restart the lean
        // instead of stacking. The id comes from gameObject.name, so it is per runner only while
        // names differ.
        DOTween.Kill(gameObject.name + "Turn");
        Sequence sequence = DOTween.Sequence();
        // Leans the model to yDegrees in 0.3 s, then back to straight in 0.2 s. Only the model's
        // local rotation moves; the root keeps the spline orientation.
        sequence.Append(mRunnerModel.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, yDegrees, 0), 0.3f));
        sequence.Append(mRunnerModel.transform.DOLocalRotateQuaternion(Quaternion.Euler(0, 0, 0), 0.2f));
        sequence.SetId(gameObject.name + "Turn");
    }

    //马匹间触发器回调
    protected void TriggerRunnerCollider(E_RunnerColliderEvent eventType, string value)
    {
        // Dispatches each collider event by type; eRunnerCollider gets only the slow-then-recover
        // speed change. For eCoin the value must be a numeric string, because float.Parse throws
        // on anything else.
        if (eventType == E_RunnerColliderEvent.eCoin)
        {
            //值改变回调
            if (null != onChangeAttributes)
            {
                onChangeAttributes(this, eventType, float.Parse(value));
            }
        }
        else if (eventType == E_RunnerColliderEvent.ePower)
        {
            //值改变回调
            if (null != onChangeAttributes)
            {
                onChangeAttributes(this, eventType);
            }
        }
        else if (eventType == E_RunnerColliderEvent.eSurfaceObstacle)
        {
            // Particles and sound play even when the shield is on; only the slowdown and the
            // callback are skipped. The speed drops to slowSpeed in 0.5 s, then the completion
            // callback raises it to normalMaxSpeed over 1.5 s. A new hit kills the running speed
            // tween, so the drop restarts.
            PlayObstacleParticleAndSound(value);
            if (!mRunnerCollider.GetShieldEnable())
            {
                //减速动画
                SpeedDownToStartup(() =>
                {
                    //加速
                    SpeedUpToNormalMax();
                });
                //值改变回调
                if (null != onChangeAttributes)
                {
                    onChangeAttributes(this, eventType);
                }
            }
        }
        else if (eventType == E_RunnerColliderEvent.eJumpObstacle)
        {
            // Handled the same way as eSurfaceObstacle; only the event type passed on differs.
            PlayObstacleParticleAndSound(value);
            if (!mRunnerCollider.GetShieldEnable())
            {
                //减速动画
                SpeedDownToStartup(() =>
                {
                    //加速
                    SpeedUpToNormalMax();
                });
                //值改变回调
                if (null != onChangeAttributes)
                {
                    onChangeAttributes(this, eventType);
                }
            }
        }
        else if (eventType == E_RunnerColliderEvent.eHighObstacle)
        {
            // Handled the same way as eSurfaceObstacle; only the event type passed on differs.
            PlayObstacleParticleAndSound(value);
            if (!mRunnerCollider.GetShieldEnable())
            {
                //减速动画
                SpeedDownToStartup(() =>
                {
                    //加速
                    SpeedUpToNormalMax();
                });
                //值改变回调
                if (null != onChangeAttributes)
                {
                    onChangeAttributes(this, eventType);
                }
            }
        }
        else if (eventType == E_RunnerColliderEvent.eFinishLine)
        {
            //暂停跑动
            PauseRun();
            //速度为1
            SetAnimatorSpeed(1.0f);
            //播放马待机动画
            PlayAnimation(E_RunnerAnimation.eIdle);
            //值改变回调
            if (null != onChangeAttributes)
            {
                // PauseRun has just set the animator speed to 0. It is set back to 1 above so the
                // idle animation actually plays, while movement and collisions stay paused.
                onChangeAttributes(this, eventType);
            }
        }
        else if (eventType == E_RunnerColliderEvent.eQuickProp)            //触碰加速道具
        {
            //加速动画
            SpeedUpToQuickProp();
            //开启加速
            mRunnerCollider.SetQuickEnable(true);
            //加速特效开关
            mQuickEffect.SetActive(true);
            // The effect object must be active before its particle is played. Play(true) also
            // plays child systems. This prop raises no onChangeAttributes.
            WJUtils.FindGameObjectByName(mQuickEffect, "QuickParticle").GetComponent<ParticleSystem>().Play(true);
        }
        else if (eventType == E_RunnerColliderEvent.eMagnetProp)           //触碰磁铁道具
        {
            //开启磁铁
            mMagnetDistrictCollider.SetMagnetEnable(true);
            //渲染磁铁特效
            PlayEffectParticle("MagnetParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eShieldProp)           //触碰防护罩道具
        {
            //开启防护罩
            mRunnerCollider.SetShieldEnable(true);
            //渲染防护罩特效
            PlayEffectParticle("ShieldParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eDevilProp)           //触碰恶魔之轮道具
        {
            //开启恶魔能力
            mRunnerCollider.SetDevilEnable(true);
            //值改变回调
            if (null != onChangeAttributes)
            {
                // Of the four props, only the devil prop also reports through onChangeAttributes.
                onChangeAttributes(this, eventType);
            }
            //渲染恶魔轮特效
            PlayEffectParticle("DevilParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eQuickFinish)          //加速结束
        {
            //减速动画
            SpeedUpToNormalMax();
            //关闭加速
            mRunnerCollider.SetQuickEnable(false);
            //加速特效开关
            WJUtils.FindGameObjectByName(mQuickEffect, "QuickParticle").GetComponent<ParticleSystem>().Stop(true);
            // Speed eases from the quick value back to normalMaxSpeed over 1.5 s. The particle is
            // stopped before the effect object is hidden.
            mQuickEffect.SetActive(false);
        }
        else if (eventType == E_RunnerColliderEvent.eMagnetFinish)         //磁铁结束
        {
            //关闭磁铁
            mMagnetDistrictCollider.SetMagnetEnable(false);
            //取消磁铁特效
            StopEffectParticle("MagnetParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eShieldFinish)         //防护罩结束
        {
            //关闭防护罩
            mRunnerCollider.SetShieldEnable(false);
            //取消防护罩特效
            StopEffectParticle("ShieldParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eDevilFinish)         //死亡后不再减速过程结束
        {
            //关闭死亡后不再减速
            mRunnerCollider.SetDevilEnable(false);
            //取消恶魔轮特效
            StopEffectParticle("DevilParticle");
        }
        else if (eventType == E_RunnerColliderEvent.eRunnerCollider)       //两马碰撞
        {
            //减速动画
            SpeedDownToStartup(() =>
            {
                //加速
                SpeedUpToNormalMax();
            });
        }
    }

    /// <summary>
    /// Forwards the module's tip unchanged, so listeners subscribe on the runner rather than on the
    /// module.
    /// </summary>
    protected void OnIntelligentTip(RunnerEntity runnerEntity, RaceController.E_ControllerType tipDirection)
    {
        if (null != onIntelligentTip)
        {
            onIntelligentTip(runnerEntity, tipDirection);
        }
    }

    #region public func
    //获取样条管理对象
    public SplineMotion GetSplineMotion()
    {
        return mSplineMotion;
    }

    //设置样条管理对象
    public void SetSplineMotion(SplineMotion splineMotion)
    {
        mSplineMotion = splineMotion;
    }
    public int GetSplineFinishCount()
    {
        return mSplineFinishCount;
    }

    public void SetSplineFinishCount(int count)
    {
        mSplineFinishCount = count;
    }

    public int GetCurSplinePathIndex()
    {
        return mCurSplinePathIndex;
    }

    public void SetCurSplinePathIndex(int index)
    {
        mCurSplinePathIndex = index;
    }

    //设置当前轨迹对象
    public void SetCurrentTrackSegmentIndex(int index)
    {
        mCurrentTrackSegmentIndex = index;
    }

    public void SetRunnerColliderTrigger(bool isTrigger)
    {
        // Requires a BoxCollider on the same object as RunnerCollider, which is the horse model.
        mRunnerCollider.gameObject.GetComponent<BoxCollider>().isTrigger = isTrigger;
    }
    #endregion


    #region interaction func
    //设置脑电波启动
    public void SetIntelligentModuleEnable(bool enable)
    {
        // Deactivating the module's GameObject also stops its Update calls and collision or
        // trigger messages.
        mIntelligentModule.gameObject.SetActive(enable);
    }

    //检测左转
    public void TurnLeft()
    {
        // While the devil prop is active, TurnLeft and TurnRight swap directions, so player input
        // is mirrored for that time.
        if (mRunnerCollider.GetDevilEnable())
        {
            Turn(false);
        }
        else
        {
            Turn(true);
        }
    }

    //检测右转
    public void TurnRight()
    {
        if (mRunnerCollider.GetDevilEnable())
        {
            Turn(true);
        }
        else
        {
            Turn(false);
        }
    }

    public void Turn(bool isLeft)
    {
        //左转
        if (isLeft)
        {
            // Lanes are clamped to 0..2. At an edge lane the index does not change, and no move or
            // lean happens. For example, from lane 1 a left turn goes to lane 0, eases the offset
            // to x = -3 and leans -20 degrees.
            int turnSplinePathIndex = mCurSplinePathIndex - 1;
            turnSplinePathIndex = Mathf.Max(turnSplinePathIndex, 0);
            if (turnSplinePathIndex != mCurSplinePathIndex)
            {
                TurnSplinePath(turnSplinePathIndex, new Vector3(mRunnerSpace * (turnSplinePathIndex - 1), 0, 0));
                TurnBody(-20);
            }
        }
        else
        {
            int turnSplinePathIndex = mCurSplinePathIndex + 1;
            turnSplinePathIndex = Mathf.Min(turnSplinePathIndex, 2);
            if (turnSplinePathIndex != mCurSplinePathIndex)
            {
                TurnSplinePath(turnSplinePathIndex, new Vector3(mRunnerSpace * (turnSplinePathIndex - 1), 0, 0));
                TurnBody(20);
            }
        }
    }

    public void Jump()
    {
        // Update restarts the running sound later, once State is eRun again and no playing
        // instance is found.
        if (this.playSoundEnable)
        {
            //停止续航
            Common.StopSoundEffect("P007:020");
            //播放特效
            Common.PlaySoundEffect("P007:021");
        }

        //播放跳跃动画
        PlayAnimation(E_RunnerAnimation.eJump);
    }
    #endregion

    #region public aniamtion func

    //加速动画
    public void SpeedUpToNormalMax(TweenCallback action = null)
    {
        // The action runs when the tween completes. Any later speed change kills this tween, and
        // its callback never runs.
        mSplineMotion.ChangeSpeedTween(normalMaxSpeed, 1.5f, action);
    }

    //加速动画
    public void SpeedUpToQuickProp(TweenCallback action = null)
    {
        mSplineMotion.ChangeSpeedTween(quickPropSpeed, 0.5f, action);
    }

    //减速动画
    public void SpeedDownToStartup(TweenCallback action = null)
    {
        mSplineMotion.ChangeSpeedTween(slowSpeed, 0.5f, action);
    }


    //播放马动画
    public void PlayAnimation(E_RunnerAnimation aniType)
    {
        // State takes the E_RunnerAnimation value. The rider's animator, if one is bound, gets the
        // same value.
        mRunnerAnimator.SetInteger("State", (int)aniType);
        if (null != mPersonAnimator)
        {
            mPersonAnimator.SetInteger("State", (int)aniType);
        }
    }

    //设置动画速度
    public void SetAnimatorSpeed(float speed)
    {
        mRunnerAnimator.speed = speed;
        if (null != mPersonAnimator)
        {
            mPersonAnimator.speed = speed;
        }
    }
    #endregion

    #region public run process func
    /// <summary>
    /// Enables movement first, then eases the current speed up to normalMaxSpeed over 1.5 s, then
    /// sets the run animation.
    /// </summary>
    public void StartRun()
    {
        //开启跑动
        mSplineMotion.isRun = true;
        //加速动画
        SpeedUpToNormalMax();
        //播放马动画
        PlayAnimation(E_RunnerAnimation.eRun);
    }

    /// <summary>
    /// Stops movement, freezes both animators and pauses both collider components. The speed field
    /// is not touched here.
    /// </summary>
    public void PauseRun()
    {
        //禁止跑动
        mSplineMotion.isRun = false;
        //暂停动画
        mRunnerAnimator.speed = 0;
        if (null != mPersonAnimator)
        {
            mPersonAnimator.speed = 0;
        }
        //暂停碰撞
        mRunnerCollider.Pause();
        mMagnetDistrictCollider.Pause();
    }

    /// <summary>
    /// Animator speed is set back to exactly 1, so any other value set through SetAnimatorSpeed is
    /// not restored.
    /// </summary>
    public void ResumeRun()
    {
        //开启跑动
        mSplineMotion.isRun = true;
        //恢复动画
        mRunnerAnimator.speed = 1;
        if (null != mPersonAnimator)
        {
            mPersonAnimator.speed = 1;
        }
        //恢复碰撞
        mRunnerCollider.Resume();
        mMagnetDistrictCollider.Resume();
    }
    #endregion

    #region public effect particle(Model Add) func

    //障碍物粒子播放
    public void PlayObstacleParticleAndSound(string obstacleParticleSet)
    {
        // An empty string means no effect. Otherwise the value is "particlePath|soundKey", and
        // either part may be empty; for example, "path|" plays only the particle.
        if (string.Empty == obstacleParticleSet)
        {
            return;
        }

        string[] obstacleParticleSetArrary = obstacleParticleSet.Split('|');
        string particle = obstacleParticleSetArrary[0];
        string sound = obstacleParticleSetArrary[1];

        //播放障碍物特效
        if (particle != string.Empty)
        {
            // Loaded from Resources and placed at the particle bone with zero local offset. It is
            // destroyed after 3 s only when it has a ParticleSystem.
            GameObject obj = Instantiate(Resources.Load(particle)) as GameObject;
            if (obj != null)
            {
                obj.transform.parent = mObstacleParticleBone;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = Vector3.zero;
                ParticleSystem pos = obj.GetComponent<ParticleSystem>();
                if (pos != null)
                {
                    pos.Play();
                    Destroy(obj, 3);
                }
            }
        }
        //播放障碍物音效
        if (sound != string.Empty)
        {
            Common.PlaySoundEffect(sound);
        }
    }

    public void PlayEffectParticle(string name)
    {
        //无论如何先删除本如果存在
        GameObject findEffect = WJUtils.FindGameObjectByName(mObstacleParticleBone.gameObject, name);
        if (null != findEffect)
        {
            Destroy(findEffect);
        }

        GameObject effect = Instantiate(Resources.Load("Particles/p007/" + name)) as GameObject;
        if (null != effect)
        {
            // The name is set to the lookup key so StopEffectParticle and later calls here can
            // find it by name.
            effect.name = name;
            effect.transform.parent = mObstacleParticleBone;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localEulerAngles = Vector3.zero;
            ParticleSystem particle = effect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Play();
            }
        }
    }

    public void StopEffectParticle(string name)
    {
        GameObject effect = WJUtils.FindGameObjectByName(mObstacleParticleBone.gameObject, name);
        if (null != effect)
        {
            Destroy(effect);
        }
    }

    //结束所有道具特效
    public void StopAllEffectParticle()
    {
        // Clears only the visuals: the quick effect is hidden and the three named particles are
        // destroyed. Collider flags and speed stay as they were.
        mQuickEffect.SetActive(false);
        StopEffectParticle("MagnetParticle");
        StopEffectParticle("ShieldParticle");
        StopEffectParticle("DevilParticle");
    }
    #endregion

    #region public other func
    //绑定角色
    public void BindPersonModel(GameObject personObj)
    {
        //穿戴角色
        personObj.transform.parent = WJUtils.FindGameObjectByNameInAllChildren(mRunnerModel, "SpecialNames").transform;
        // After binding, Update, PlayAnimation, SetAnimatorSpeed, PauseRun and ResumeRun also
        // drive the rider's Animator. Before binding they drive only the horse.
        mPersonModel = personObj;
        mPersonAnimator = mPersonModel.GetComponent<Animator>();
    }
    #endregion
}
