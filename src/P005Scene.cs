/*
 * Runs a photo mini-game in which a horse and a princess are shown over either the rear
 * device-camera image or a textured sky object. While position lock is on, they are held at a
 * fixed offset from a gyro-rotated camera rig. `Initialize` caches the scene objects, wires the
 * gesture, drag and scroll-list events, and stores the role root's camera-local position, which
 * `Update` reapplies every frame. Items picked from a sliding scroll list are recorded per type in
 * `mPhotoKeyDic`, then applied by `OnItemSelectedSolver` or undone by `OnItemUnSelectedSolver`.
 * Touching a role makes it the target of one-finger spinning and two-finger scaling and switches
 * its spring bones off until release.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TORVILOR;

public class P005Scene : PMiniGame
{
    /// <summary>
    /// Its rotation is copied onto `mPivotTransform` every frame. It is attached in `Initialize`
    /// and detached in `SuperDestroy`.
    /// </summary>
    protected GyroController mGyroController;

    //公转（主控制旋转）
    protected Transform mMainTransform;

    //半径
    protected Transform mPivotTransform;

    protected CamDeviceController mCamDeviceController;
    protected GameObject mHorseRoot;
    protected GameObject mPrincessRoot;
    protected Transform mRoleRooTransform;

    //相机坐标系中 RoleRoot 的位置
    protected Vector3 mRoleRootPosInCamera = Vector3.zero;

    //记录 RoleRoot 面朝向角度
    protected float mRoleRootLastDirAngle;

    /// <summary>
    /// A plain object rather than a component, so `Update` advances it by hand. Its callbacks are
    /// registered in `Initialize`.
    /// </summary>
    protected GestureProcessor mGestureProcessor;

    /// <summary>
    /// The role root currently held, set by `DragObjectTouchBegin` and cleared by
    /// `DragObjectTouchEnd`. While it is null, the single and double touch handlers do nothing.
    /// </summary>
    protected GameObject mLastSingleTouchObj = null;
    /// <summary>
    /// Scale of the held role at touch start; `OnDoubleMoving` uses it as the scale step per unit
    /// of pinch distance.
    /// </summary>
    protected Vector3 mLastSingleTouchObjScale = Vector3.one;
    protected Vector2 mLastSingleTouchPos;
    protected float mLastSimulateDis;
    protected GameObject mShadowReference;
    protected Animator mHorseAnimator;
    protected Animator mPrincessAnimator;
    protected SpringSkeleton[] mPrincessSpringArray;
    protected SpringSkeleton[] mHorseSpringArray;
    /// <summary>
    /// When true, `Update` pins the role root to its camera-local offset and refreshes its facing
    /// angle; `OnClickLock` flips it.
    /// </summary>
    protected bool mIsLockPos = true;
    protected Vector3 mEnterPos = Vector3.zero;
    protected Vector3 mExitPos = Vector3.zero;
    protected ScrollContainer mScrollContainer;
    protected int mPhotoWaterMarkIndex = 0;
    protected GameObject FlyCoinsMask;
    /// <summary>
    /// Debounce flag for list clicks: cleared after each handled click and set again by
    /// `OnEnableTouchItem` 0.4 s later.
    /// </summary>
    protected bool mCanTouchItem = true;
    /// <summary>
    /// Maps each item type to the key of its selected item, or to an empty string when none is
    /// selected.
    /// </summary>
    protected Dictionary<string, string> mPhotoKeyDic;
    /// <summary>
    /// Particle systems spawned per item key, kept so later selections reactivate them instead of
    /// spawning again.
    /// </summary>
    protected Dictionary<string, ParticleSystem> mBgParticleDic;

    //上锁按钮
    protected UIButton mLockBtn;

    //滚动控制
    protected UIButton mToggleBtn;
    /// <summary>
    /// True once the scroll list has finished sliding in, false once it has slid out;
    /// `OnClickToggleScroll` picks the direction from it.
    /// </summary>
    protected bool mToggleScroll = false;

    protected GameObject mSkyBoxObject;
    protected Animator mShakeTipAnimator;
    protected GameObject mUICameraObj;

    /***************************************************************************/
    // Update is called once per frame
    private void Update()
    {
        // Fires this frame's touch callbacks into `OnSingleMoving` and `OnDoubleMoving` before the
        // rig and role are repositioned.
        mGestureProcessor.Update();

        //主要思想：主控制（公转，相机）
        //Pivot 用于修改 Camera 半径
        mPivotTransform.transform.rotation = mGyroController.transform.rotation;

        if (mIsLockPos)
        {
            // `LandscapeLeft` rolls the rig +90 degrees about z and keeps the camera-feed parent
            // unmirrored. Any other orientation rolls it -90 degrees and flips that parent's x
            // scale to -1.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                mMainTransform.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                mCamDeviceController.transform.parent.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                mMainTransform.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
                mCamDeviceController.transform.parent.transform.localScale = new Vector3(-1, 1, 1);
            }

            // Turns the offset captured in `Initialize` back into world space, so the role root
            // keeps the same place relative to the rig however the device is held.
            mRoleRooTransform.position = mMainTransform.transform.localToWorldMatrix.MultiplyPoint(mRoleRootPosInCamera);

            // Zeroing y keeps device tilt out of the facing: the angle is taken in the horizontal
            // plane between +x and the direction from the rig to the role.
            Vector3 roleRootVec = mRoleRooTransform.position - mMainTransform.transform.position;
            roleRootVec.y = 0;

            mRoleRootLastDirAngle = WJUtils.CalcIncludedAngle(roleRootVec.normalized, new Vector3(1, 0, 0));
        }

        //赋值在角色定位之后，因为角色定位时将 roleroot 旋转了 90 度
        mRoleRooTransform.transform.rotation = Quaternion.Euler(new Vector3(0, mRoleRootLastDirAngle + 90f, 0));
    }

    protected void OnGUI()
    {
        float angle;
        Vector3 axis;
        mGyroController.transform.rotation.ToAngleAxis(out angle, out axis);
    }

    /*************************MiniGameBase implement*********************************/
    ///////////////////////////////////////////////////////////////////////////
    protected override void SuperAwake()
    {
        base.SuperAwake();
        PlayerCoins.CreateCoinsLabel();

        // Runs after the base awake so that every cached reference exists before `SuperStart`
        // touches `mLockBtn` and `mCamDeviceController`.
        Initialize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        AutoInitRightTopButton();
        // Besides setting the lock sprite, this fetches both spring arrays and switches every
        // spring off.
        SetLockPosState(mIsLockPos);
        // Starts at the z 500 placement that `OnItemSelectedSolver` also uses for the sky places.
        mCamDeviceController.transform.localPosition = new Vector3(0, 0, 500f);

    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        Common.PlaySoundEffect("P005:001");

        // The list was parked at `mExitPos` in `Initialize`; passing true makes the tween call
        // `MoveComplete` on the container when it lands.
        PhotoScrollLayerMoveIn(true);
        // After one second, either the lock panel or the shake tip is shown, depending on purchase
        // state.
        Invoke("delaySceneLockPanel", 1f);

        mPrincessSpringArray = mPrincessRoot.GetComponentsInChildren<SpringSkeleton>();
        mHorseSpringArray = mHorseRoot.GetComponentsInChildren<SpringSkeleton>();

    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    protected override void SuperDestroy()
    {
        //停止相机取景
        mCamDeviceController.HideWebCamera();

        mGyroController.DetachGyro();
        Input.gyro.enabled = false;
        base.SuperDestroy();
    }

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P005;
    }

    /// <summary>
    /// Loads the next of seven watermark prefabs under the UI root, puts the app icon into it,
    /// hides it and widens parts of it on wide screens.
    /// </summary>
    protected void P005SnapShotWatermark()
    {
        if (null != mSnapshotWaterMark)
        {
            Destroy(mSnapshotWaterMark.gameObject);
        }

        // Wraps the counter into 0..6, so `index` cycles 1..7; the eighth call gives 1 again.
        mPhotoWaterMarkIndex = mPhotoWaterMarkIndex % 7;
        int index = mPhotoWaterMarkIndex + 1;
        string path = "Entities/P005/Prefab/SnapshotWaterMark0" + index;
        mSnapshotWaterMark = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(path) as GameObject);
        mSnapshotWaterMark.name = "SnapshotWaterMark" + index;

        GameObject childGo = WJUtils.FindGameObjectByNameInAllChildren(mSnapshotWaterMark, "MWatermarkAnc");
        UISprite logoSprite = WJUtils.FindGameObjectByNameInAllChildren(childGo, "WatermarkIcon").GetComponent<UISprite>();
        logoSprite.spriteName = StringsTemplate.Tem("appIcon").text;
        mSnapshotWaterMark.SetActive(false);

        //专门为宽屏小女孩做特殊处理
        float whScale = Screen.width * 1f / (Screen.height*1f);
        if (index == 1 && whScale > 1.4f)
        {
            // `ChangeScale` replaces only x. The child indices follow each prefab's hierarchy
            // order.
            ChangeScale(mSnapshotWaterMark.transform.GetChild(3).GetChild(0).gameObject, 1.35f);
        }
        if (index == 3 && whScale > 1.4f)
        {
            ChangeScale(mSnapshotWaterMark.transform.GetChild(1).GetChild(0).gameObject, 2.4f);
        }
        if (index == 4 && whScale > 1.4f)
        {
            ChangeScale(mSnapshotWaterMark.transform.GetChild(1).GetChild(0).gameObject, 2.4f);
            ChangeScale(mSnapshotWaterMark.transform.GetChild(2).GetChild(0).gameObject, 2.4f);
        }
        mPhotoWaterMarkIndex++;
    }

    // 单点移动
    protected void OnSingleTouchBegin(Vector2 mousePosition)
    {
        mLastSingleTouchPos = mousePosition;
    }

    protected void OnSingleMoving(Vector2 mousePosition)
    {
        if (null != mLastSingleTouchObj)
        {
            // At 0.2 degrees per pixel, moving 50 pixels left adds 10 degrees of yaw. The rotation
            // goes to the held root's first child, not to the root.
            float degree = (mLastSingleTouchPos.x - mousePosition.x) * 0.2f;
            Transform childTrans = mLastSingleTouchObj.transform.GetChild(0);
            childTrans.localRotation = Quaternion.Euler(0, degree + childTrans.localRotation.eulerAngles.y, 0);

            mLastSingleTouchPos = mousePosition;
        }
    }

    // 双指缩放
    protected void OnDoubleTouchBegin(Vector2 mousePosition, float simulateDis)
    {
        if (null != mLastSingleTouchObj)
        {
            // Records the starting distance so that `OnDoubleMoving` scales by change in distance
            // rather than by absolute distance.
            mLastSimulateDis = simulateDis;
        }
    }

    protected void OnDoubleMoving(Vector2 mousePosition, float simulateDis)
    {
        if (null != mLastSingleTouchObj)
        {
            // With a start scale of 1 and a distance change of 0.2, a current scale of 1 becomes
            // 1.2. Each axis is then clamped to 0.5..1.5.
            float delta = simulateDis - mLastSimulateDis;
            Vector3 scale = mLastSingleTouchObjScale * delta + mLastSingleTouchObj.transform.localScale;
            scale = Vector3.Min(scale, Vector3.one * 1.5f);
            scale = Vector3.Max(scale, Vector3.one * 0.5f);
            mLastSingleTouchObj.transform.localScale = scale;

            mLastSimulateDis = simulateDis;
        }
    }

    protected void OnDoubleTouchEnd(Vector2 mousePosition, float simulateDis)
    {

    }

    protected void DragObjectTouchBegin(XMNGUIEventDelegate sender)
    {
        // The spring arrays must already be filled, which happens in `SuperStart` through
        // `SetLockPosState` and again in `OnFinishLoading`.
        mLastSingleTouchObj = sender.gameObject;
        mLastSingleTouchObjScale = mLastSingleTouchObj.transform.localScale;
        if (sender.gameObject == mHorseRoot)
        {
            for (int i = 0; i < mHorseSpringArray.Length; ++i)
            {
                mHorseSpringArray[i].SetEnable(false);
            }

        }
        else if (sender.gameObject == mPrincessRoot)
        {
            for (int i = 0; i < mPrincessSpringArray.Length; ++i)
            {
                mPrincessSpringArray[i].SetEnable(false);
            }
        }
    }

    protected void DragObjectMove(XMNGUIEventDelegate sender, Vector2 delta)
    {
    }

    protected void DragObjectTouchEnd(XMNGUIEventDelegate sender)
    {
        mLastSingleTouchObj = null;
        // Resetting to one makes a later pinch without a fresh touch scale in steps of one.
        mLastSingleTouchObjScale = Vector3.one;
        if (sender.gameObject == mHorseRoot)
        {
            for (int i = 0; i < mHorseSpringArray.Length; ++i)
            {
                mHorseSpringArray[i].SetEnable(true);
            }
        }
        else if (sender.gameObject == mPrincessRoot)
        {
            for (int i = 0; i < mPrincessSpringArray.Length; ++i)
            {
                mPrincessSpringArray[i].SetEnable(true);
            }
        }
    }

    protected void PhotoScrollLayerMoveIn(bool scrollMoveComplete = false)
    {
        Common.PlaySoundEffect("Common:001");
        // The toggle's collider stays off for the whole 0.6 s delay plus 0.3 s tween, so
        // `OnClickToggleScroll` cannot start a second slide midway.
        mToggleBtn.GetComponent<BoxCollider>().enabled = false;
        DOTween.To(() => mScrollContainer.gameObject.transform.localPosition, (pos) =>
            {
                mScrollContainer.gameObject.transform.localPosition = pos;
            }, mEnterPos, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(() =>
            {
                mToggleBtn.normalSprite = "but_goback";
                mToggleBtn.GetComponent<BoxCollider>().enabled = true;
                mToggleScroll = true;
                // Only the first slide-in, from `OnFinishLoading`, notifies the container.
                if (scrollMoveComplete)
                    mScrollContainer.MoveComplete();
            });
    }

    protected void PhotoScrollLayerMoveOut()
    {
        Common.PlaySoundEffect("Common:001");
        mToggleBtn.GetComponent<BoxCollider>().enabled = false;
        DOTween.To(() => mScrollContainer.gameObject.transform.localPosition, (pos) =>
            {
                mScrollContainer.gameObject.transform.localPosition = pos;
            }, mExitPos, 0.3f).SetEase(Ease.OutSine).SetDelay(0.6f).OnComplete(() =>
            {
                mToggleBtn.normalSprite = "but_goout";
                mToggleBtn.GetComponent<BoxCollider>().enabled = true;
                mToggleScroll = false;

            });
    }

    protected void OnSelectedItem(ScrollItem sender)
    {
        string scrollItemTypeStr = sender.Template.Type;
        string scrollItemKeyStr = sender.Template.key;

        if (mCanTouchItem)
        {
            Common.PlaySoundEffect("Common:006");
            switch (sender.CurState)
            {
                case ScrollItem.State.Normal:
                case ScrollItem.State.New:
                    // Stores the choice before refreshing, so the list reads the new selection
                    // back through `OnQueryPhoto`.
                    mPhotoKeyDic[scrollItemTypeStr] = sender.key;
                    mScrollContainer.RefreshCurScrollList();

                    //在表中选定一种类型的饰品中一种物品
                    OnItemSelectedSolver(sender);
                    break;
                case ScrollItem.State.Selected:

                    // A selected place is never cleared; tapping it again only reapplies it.
                    if (scrollItemTypeStr == "PhotoPlace")
                    {
                        //相机位置变化不能反选，使用 NULL 值所做异常判断不完全
                        OnItemSelectedSolver(sender);
                    }
                    else
                    {
                        // Deselecting puts the item back to `Normal`, clears its type's entry and
                        // reverts its effect.
                        sender.CurState = ScrollItem.State.Normal;
                        mPhotoKeyDic[scrollItemTypeStr] = string.Empty;
                        OnItemUnSelectedSolver(sender);
                    }
                    break;
                case ScrollItem.State.GetFree:
                    {
                        //锁住当前选项，防止多次点击
                        sender.isLockState = true;
                        // Locks the item so repeated taps cannot start the reward video twice.
                        WJUtils.PlayGetFreeRewardVideo(sender.GetFreeKey, true);
                    }
                    break;
                case ScrollItem.State.Locked:
                    {
                        Store.ShowMainStore();
                    }
                    break;
                case ScrollItem.State.LevelLimit:
                    break;
                case ScrollItem.State.Costed:
                    {
                        // Too few coins opens a coin dialog; otherwise the cost is deducted and
                        // the purchase recorded.
                        if (Singleton<GameProgressData>.Instance.GetCoins() < sender.Template.Costed)
                        {
                            //获得金币
                            CoinTipDialog.ShowDialog(this);
                        }
                        else
                        {
                            //扣除金币
                            Singleton<GameProgressData>.Instance.ChangeCoins(-sender.Template.Costed);
                            Singleton<GameProgressData>.Instance.PurchasedByCoin(sender.Template.key);
                            FlyCoinsMask.SetActive(true);
                            FlyCoins.CreateCoins(PlayerCoins.Instance.coinsIconTF.position, WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "CoinsFlyPos").transform.position, 0, Vector3.one * 0.5f, PlayerCoins.Instance.gameObject, delegate ()
                            {
                                FlyCoinsMask.SetActive(false);
                            });

                            // `mCanTouchItem` is still true here, so the recursive call treats the
                            // item as `Normal` and selects it. It schedules `OnEnableTouchItem`,
                            // and this outer call then cancels and reschedules it.
                            sender.CurState = ScrollItem.State.Normal;
                            OnSelectedItem(sender);
                        }
                    }
                    break;
            }

            mCanTouchItem = false;
            // Cancelling first keeps a single pending re-enable, timed from the latest click.
            CancelInvoke("OnEnableTouchItem");
            Invoke("OnEnableTouchItem", 0.4f);
        }
    }

    protected void OnDragOutItem(ScrollItem sender)
    {
        OnSelectedItem(sender);
    }

    protected string OnQueryPhoto(string itemTypeStr)
    {
        // Only the four types seeded in `Initialize` are present; the dictionary indexer throws
        // `KeyNotFoundException` for any other type.
        return mPhotoKeyDic[itemTypeStr];
    }

    protected void OnItemSelectedSolver(ScrollItem sender)
    {
        string scrollItemTypeStr = sender.Template.Type;
        string scrollItemKeyStr = sender.Template.key;
        // Keys are split on underscores and their second part is parsed as an integer, so a key
        // ending in `_3` drives `ClickAni` 3.
        string[] keyStr = scrollItemKeyStr.Split('_');

        if (scrollItemTypeStr == "PrincessAni")
        {
            Common.PlaySoundEffect("P005:002", 0.2f);

            int curAni = int.Parse(keyStr[1]);
            mPrincessAnimator.SetInteger("ClickAni", curAni);
        }
        else if (scrollItemTypeStr == "HorseAni")
        {
            Common.PlaySoundEffect("P005:003", 0.2f);
            int curAni = int.Parse(keyStr[1]);
            mHorseAnimator.SetInteger("ClickAni", curAni);
        }
        else if (scrollItemTypeStr == "PhotoPlace")
        {
            Common.PlaySoundEffect("P005:002", 0.2f);

            GameObject switchCameraGo = WJUtils.FindGameObjectByNameInAllChildren(mScrollContainer.gameObject, "SwitchCamera");
            // The first place shows the device-camera image with the camera plane at the origin
            // and offers camera switching. Every other place hides that switch, moves the plane to
            // z 500 and shows the sky object.
            if (scrollItemKeyStr == "PhotoPlace_01")
            {
                switchCameraGo.SetActive(true);
                mCamDeviceController.transform.localPosition = Vector3.zero;
                mSkyBoxObject.SetActive(false);
            }
            else
            {
                switchCameraGo.SetActive(false);
                mCamDeviceController.transform.localPosition = new Vector3(0, 0, 500f);
                mSkyBoxObject.SetActive(true);

                // Parsing turns `PhotoPlace_03` into 3, minus one gives 2, and the texture path
                // ends in `P005_Sky_02`.
                int selectIndex = int.Parse(keyStr[1]) - 1;
                string skyBoxPath = "Entities/Decoration/Texture/P005_Sky_0" + selectIndex;
                MeshRenderer skyBoxRender = mSkyBoxObject.GetComponent<MeshRenderer>();
                Material mat = skyBoxRender.material;
                mat.SetTexture("_MainTex", Resources.Load<Texture>(skyBoxPath));
            }
        }
        else if (scrollItemTypeStr == "PhotoParticle")
        {
            Common.PlaySoundEffect("P005:002", 0.2f);
            Common.PlaySoundEffect("P005:004");

            if (!mBgParticleDic.ContainsKey(scrollItemKeyStr))
            {
                // The first selection spawns the particles under the rig transform and caches them
                // by item key.
                ParticleSystem particleSys = Common.ShowParticles("Particles/P005/particle" + keyStr[1], mMainTransform.gameObject);
                particleSys.Play();
                mBgParticleDic.Add(scrollItemKeyStr, particleSys);
            }
            else
            {
                ParticleSystem particleSys = mBgParticleDic[scrollItemKeyStr];
                particleSys.gameObject.SetActive(true);
                particleSys.Play();
            }
        }
    }

    protected void OnItemUnSelectedSolver(ScrollItem sender)
    {
        string scrollItemTypeStr = sender.Template.Type;
        string scrollItemKeyStr = sender.Template.key;

        if (scrollItemTypeStr == "PrincessAni")
        {
            mPrincessAnimator.SetInteger("ClickAni", 0);
        }
        else if (scrollItemTypeStr == "HorseAni")
        {
            mHorseAnimator.SetInteger("ClickAni", 0);
        }
        else if (scrollItemTypeStr == "PhotoPlace")
        {
            // Places have no undo, matching the way `OnSelectedItem` never deselects them.
            return;
        }
        else if (scrollItemTypeStr == "PhotoParticle")
        {
            if (mBgParticleDic.ContainsKey(scrollItemKeyStr))
            {
                ParticleSystem particleSys = mBgParticleDic[scrollItemKeyStr];
                particleSys.Stop();
                // The stopped system stays in `mBgParticleDic` so that reselecting it only
                // reactivates it.
                particleSys.gameObject.SetActive(false);
            }
        }

    }

    protected void OnEnableTouchItem()
    {
        mCanTouchItem = true;
    }

    protected void ChangeScale(GameObject go, float coefficient)
    {
        go.transform.localScale = new Vector3(coefficient, go.transform.localScale.y, go.transform.localScale.z);
    }

    /***************************************************************************/

    protected void Initialize()
    {
        GameObject root = GameObject.Find("UI Root");
        GameObject art = GameObject.Find("Art");

        mLockBtn = WJUtils.FindGameObjectByNameInAllChildren(root, "Lock").GetComponent<UIButton>();
        mToggleBtn = WJUtils.FindGameObjectByNameInAllChildren(root, "ToggleBtn").GetComponent<UIButton>();
        // `mGameMenu` comes from the base class; its Photo entry is hidden in this scene.
        WJUtils.FindGameObjectByName(mGameMenu, "Photo").SetActive(false);


        mGyroController = WJUtils.FindGameObjectByNameInAllChildren(art, "GyroController").GetComponent<GyroController>();
        // The controller is detached first and reattached only after `Input.gyro` is enabled.
        // `ForceUpdate` then runs once before `Update` first copies its rotation to the pivot.
        mGyroController.DetachGyro();
        mPivotTransform = WJUtils.FindGameObjectByName(art, "Pivot").transform;
        mMainTransform = WJUtils.FindGameObjectByNameInAllChildren(art, "Camera").transform;
        mCamDeviceController = WJUtils.FindGameObjectByNameInAllChildren(art, "CamPlane").GetComponent<CamDeviceController>();
        mRoleRooTransform = WJUtils.FindGameObjectByName(art, "RoleRoot").transform;
        // Captured once, before the rig moves; `Update` converts it back to world space every
        // frame while locked.
        mRoleRootPosInCamera = mMainTransform.transform.worldToLocalMatrix.MultiplyPoint(mRoleRooTransform.transform.position);

        mHorseRoot = WJUtils.FindGameObjectByNameInAllChildren(art, "HorseRoot");
        mPrincessRoot = WJUtils.FindGameObjectByNameInAllChildren(art, "PrincessRoot");

        mHorseAnimator = mHorseRoot.GetComponentInChildren<Animator>();
        mPrincessAnimator = mPrincessRoot.GetComponentInChildren<Animator>();

        Input.gyro.enabled = true;
        mGyroController.AttachGyro();
        mGyroController.ForceUpdate();

        mGestureProcessor = new GestureProcessor();
        mGestureProcessor.onSingleTouchBegin += OnSingleTouchBegin;
        mGestureProcessor.onSingleMoving += OnSingleMoving;
        mGestureProcessor.onDoubleTouchBegin += OnDoubleTouchBegin;
        mGestureProcessor.onDoubleMoving += OnDoubleMoving;
        mGestureProcessor.onDoubleTouchEnd += OnDoubleTouchEnd;

        XMNGUIEventDelegate horseGestureGO = mHorseRoot.GetComponent<XMNGUIEventDelegate>();
        horseGestureGO.OnTouchBegin += DragObjectTouchBegin;
        horseGestureGO.OnMoving += DragObjectMove;
        horseGestureGO.OnTouchEnd += DragObjectTouchEnd;

        XMNGUIEventDelegate pricessGestureGO = mPrincessRoot.GetComponent<XMNGUIEventDelegate>();
        pricessGestureGO.OnTouchBegin += DragObjectTouchBegin;
        pricessGestureGO.OnMoving += DragObjectMove;
        pricessGestureGO.OnTouchEnd += DragObjectTouchEnd;

        // Seeds every type that `OnQueryPhoto` may be asked for, each starting with no selection.
        mPhotoKeyDic = new Dictionary<string, string>();
        mPhotoKeyDic["PrincessAni"] = string.Empty;
        mPhotoKeyDic["HorseAni"] = string.Empty;
        mPhotoKeyDic["PhotoPlace"] = string.Empty;
        mPhotoKeyDic["PhotoParticle"] = string.Empty;

        mScrollContainer = WJUtils.FindGameObjectByNameInAllChildren(root, "PhotoScrollContainer").GetComponent<ScrollContainer>();
        mScrollContainer.OnItemClick += OnSelectedItem;
        mScrollContainer.OnItemDragOut += OnDragOutItem;
        mScrollContainer.OnQueryItem += OnQueryPhoto;
        FlyCoinsMask = WJUtils.FindGameObjectByNameInAllChildren(mScrollContainer.gameObject, "FlyCoinsMask");
        FlyCoinsMask.SetActive(false);

        mShakeTipAnimator = WJUtils.FindGameObjectByNameInAllChildren(root, "P005Tip").GetComponent<Animator>();

        mUICameraObj = WJUtils.FindGameObjectByNameInAllChildren(root, "UICamera");

        mEnterPos = mScrollContainer.transform.localPosition;
        // The hidden position lies 280 units to the right along x. The list starts there and
        // slides in once loading finishes.
        mExitPos = mEnterPos + new Vector3(280, 0, 0);
        mScrollContainer.transform.localPosition = mExitPos;

        // Limits the pointer to a region running from the origin to the screen width, converted by
        // `Pixel2Ngui`, and 676 units high.
        Pointer.Create(mRoleRooTransform)
            .SetLimitRegion(new Vector2(0, 0), new Vector2(WJUtils.Pixel2Ngui(Screen.width), 676f));

        mHorseAnimator.gameObject.AddComponent<HorseRole>();
        mPrincessAnimator.gameObject.AddComponent<PrincessRole>();
        mShadowReference = WJUtils.FindGameObjectByNameInAllChildren(art, "Shadow");

        mSkyBoxObject = WJUtils.FindGameObjectByNameInAllChildren(art, "P005_Sky");

        mBgParticleDic = new Dictionary<string, ParticleSystem>();
        mCamDeviceController.ShowWebCamera(CamDeviceController.E_CamDeviceType.eRear);
    }

    protected void delaySceneLockPanel()
    {
        // Either an earlier purchase or a per-scene free unlock skips the lock panel.
        bool freeState = Common.IsTakePhotosPurchased() || GetFreePanel.IsUnlock("P005");

        if (!freeState)
        {
            // While the panel is up, the UI camera and lock button are hidden. The panel's
            // callback restores them and plays the tip and a particle burst.
            SceneLockPanel.Popup("P005", Store.StoreType.TakePhotos).eventCallBack += delegate ()
            {
                mUICameraObj.gameObject.SetActive(true);
                mLockBtn.gameObject.SetActive(true);
                mShakeTipAnimator.Play("ShakeTip");
                Common.ShowParticles("Particles/communal/game_get02", Camera.main.gameObject);
            };
            mUICameraObj.gameObject.SetActive(false);
            mLockBtn.gameObject.SetActive(false);
        }
        else
        {
            mShakeTipAnimator.Play("ShakeTip");
        }
    }

    protected void OnAnimatorStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("aniIdle"))
        {
            // Clears `ClickAni` whenever a state named `aniIdle` is entered, the same reset
            // `OnItemUnSelectedSolver` applies when an animation item is deselected.
            animator.SetInteger("ClickAni", 0);
        }
    }

    /***************************************************************************/

    protected bool GetLockPosState()
    {
        return mIsLockPos;
    }

    protected void SetLockPosState(bool isLock)
    {
        // Refetches both arrays and switches every spring off whichever way the lock goes.
        // `OnEnableSpringSkeleton` is what turns them back on.
        mPrincessSpringArray = mPrincessRoot.GetComponentsInChildren<SpringSkeleton>();
        mHorseSpringArray = mHorseRoot.GetComponentsInChildren<SpringSkeleton>();

        for (int i = 0; i < mHorseSpringArray.Length; ++i)
        {
            mHorseSpringArray[i].SetEnable(false);
        }

        for (int i = 0; i < mPrincessSpringArray.Length; ++i)
        {
            mPrincessSpringArray[i].SetEnable(false);
        }

        mIsLockPos = isLock;
        mLockBtn.normalSprite = mIsLockPos ? "Lock_Game" : "Lock_Open";
    }

    protected void OnEnableSpringSkeleton()
    {
        mPrincessSpringArray = mPrincessRoot.GetComponentsInChildren<SpringSkeleton>();
        mHorseSpringArray = mHorseRoot.GetComponentsInChildren<SpringSkeleton>();

        for (int i = 0; i < mHorseSpringArray.Length; ++i)
        {
            mHorseSpringArray[i].SetEnable(true);
        }

        for (int i = 0; i < mPrincessSpringArray.Length; ++i)
        {
            mPrincessSpringArray[i].SetEnable(true);
        }
    }

    public void OnClickSwitchCamera()
    {
        mCamDeviceController.SwitchWebCamera();
    }

    public void OnClickLock()
    {
        // Each click flips the lock and updates the button sprite through `SetLockPosState`.
        SetLockPosState(!GetLockPosState());
    }

    public void OnClickCamera()
    {
        OnClickTakePhoto();
    }

    public void OnClickToggleScroll()
    {
        // Direction follows the state left by the last completed slide; while a slide runs, the
        // disabled collider blocks this call.
        if (mToggleScroll)
        {
            PhotoScrollLayerMoveOut();
        }
        else
        {
            PhotoScrollLayerMoveIn();
        }
    }
}
