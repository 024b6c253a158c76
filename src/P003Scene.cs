/*
 * Runs a six-stage horse-bathing minigame: clearing branches, scrubbing dirt, foaming, rinsing,
 * blowing dry and perfuming. Each stage is a draggable tool in a TrayContainer whose list index
 * equals the stage's E_P003State value. Initialize wires every tray's TouchBegin, Moving, TouchEnd
 * and GoBack events to that stage's handlers. ChangeState slides the old tray out and the new one
 * in, and OnStateEnter then sets hints, horse rotation and colliders. Moving handlers raise
 * progress and set the tray's mIsFinish; the GoBack handler then schedules ChangeNextState by name
 * after 0.5 s. The stages share state: the material's _Lerp value is driven by the dust, bubble,
 * water and wipe stages in turn, and BubbleCount links foaming to rinsing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Random = UnityEngine.Random;

/// <summary>
/// Enum values are used directly as indices into mTrayContainer, so the order of TrayContainer_0 to
/// TrayContainer_5 must match Tree through Perfume.
/// </summary>
public class P003Scene : PMiniGame
{
    protected P003Horse mHorse;
    /// <summary>
    /// Six trays, filled in InitTrayContainerEvent; mTrayContainer[(int)mCurState] is how every
    /// handler reaches the active stage's tray and its mIsFinish flag.
    /// </summary>
    protected List<TrayContainer> mTrayContainer;
    protected GameObject mBubbleRoot;
    /// <summary>
    /// Keyed by ParticleContainer child names plus "blower"; when two children share a name, only
    /// the first is kept.
    /// </summary>
    protected Dictionary<string, ParticleSystem> ParticleDic;
    /// <summary>
    /// Writable RGBA32 copy of the dirt texture, whose pixel alpha the dust brush lowers in steps
    /// of 0.3; it is bound to the material's "_Water" slot.
    /// </summary>
    protected Texture2D mHorseDust;
    /// <summary>
    /// Counts scrub hits, not distinct pixels: a pixel with alpha 1 passes the alpha test four
    /// times (1, 0.7, 0.4, 0.1) before it reaches zero, so the ratio to the pixel count can exceed
    /// 1.
    /// </summary>
    protected float pointCount;

    /// <summary>
    /// Sum of the target scales of every foam bubble spawned. Spawning stops at 400, the bubble
    /// stage finishes at BubbleMaxNum, and the water stage uses it as the denominator of its
    /// progress.
    /// </summary>
    protected float BubbleCount;
    protected Transform WaterColliderTF;
    protected Material mHorseSkinMaterial;
    /// <summary>
    /// Screen-centre anchor where Finish launches the flying heart.
    /// </summary>
    protected Transform mHeartOrigin;
    protected P003tips tips;
    /// <summary>
    /// Shared by CloseEyes and OpenEyes; each kills the running tween first, so only one eye
    /// animation runs at a time.
    /// </summary>
    protected Tween myTween;
    /// <summary>
    /// Backing value for animator layer 1; CloseEyes tweens it to 1 and OpenEyes tweens it to 0.
    /// </summary>
    protected float eyesLayerWeight;
    /// <summary>
    /// Ensures the horse turns only once during the dust stage, the first time the scrubbed ratio
    /// reaches AreaRate.x.
    /// </summary>
    protected bool IsDustTurned;
    protected GameObject GiftBubblePanelParent;
    protected Animation PerfumeAni;
    /// <summary>
    /// Rest rotation, always zero, that the shake sequence returns to and that disabling the shake
    /// restores.
    /// </summary>
    protected Vector3 mFingerOriginRo;
    /// <summary>
    /// Its length, 1 as set in InitTrayContainerEvent, is how many bubbles each side receives per
    /// spraying move.
    /// </summary>
    protected GameObject[] TempBubbles;
    /// <summary>
    /// Throttles the foam sound: it is set when the sound plays and cleared by SetPlayedSound 0.5 s
    /// later.
    /// </summary>
    protected bool hasPlayedSound;
    /// <summary>
    /// Set on the first Moving event of a drag and cleared on TouchEnd, so ToolsOffset is applied
    /// once per drag. Every tool shares it, which works because only one tray is active at a time.
    /// </summary>
    protected bool hasBeingDragOut;
    /// <summary>
    /// Created when the tree stage finishes; it is enabled only while the bubble gun is held.
    /// </summary>
    protected MeshCollider mHorseMeshCollider;

    [Range(0.1f, 10)]
    public float BubbleMinScale;
    [Range(0.1f, 10)]
    public float BubbleMaxScale;
    /// <summary>
    /// Brush radius in dirt-texture pixels, used both to pad the scan box and as the distance limit
    /// to the stroke segment.
    /// </summary>
    [Range(5, 50)]
    public int BrushBlock = 20;
    /// <summary>
    /// Fractions of pointCount over the texture's pixel count: x turns the horse, y finishes the
    /// dust stage and also scales its progress bar.
    /// </summary>
    public Vector2 AreaRate;

    [Range(0.1f, 10)]
    public float HorseRotateSpeed = 1f;
    [Range(0.1f, 10)]
    public float SpawnFrequency = 2f;
    /// <summary>
    /// Added once per drag to the tool's position, on its first Moving event.
    /// </summary>
    public Vector3 ToolsOffset;

    /// <summary>
    /// Count marks the end of the sequence: ChangeNextState stops advancing when the next value
    /// would reach it.
    /// </summary>
    public enum E_P003State
    {
        None = -1,
        Tree = 0,
        Dust = 1,
        Bubble = 2,
        Water = 3,
        Wipe = 4,
        Perfume = 5,
        Count = 6,
    }
    protected E_P003State mCurState = E_P003State.None;

    /// <summary>
    /// Target for BubbleCount; each bubble adds its scale divided by this value to the foam
    /// progress bar.
    /// </summary>
    protected int BubbleMaxNum = 150; // 秤球总量
    /// <summary>
    /// Holds a screen-space point after Initialize; FaceToPoint measures tool screen positions
    /// against it.
    /// </summary>
    protected Vector3 ReferWaterPos = Vector3.zero;
    /// <summary>
    /// Mirror of the material's "_Lerp", kept so DOTween can animate it through TempAlpha.
    /// </summary>
    protected float tempAlpha = 1f;
    /// <summary>
    /// Previous scrub sample in texture pixels; zero means there is none yet, so the first hit only
    /// records a position.
    /// </summary>
    protected Vector2 lastUV = Vector2.zero;
    /// <summary>
    /// Item names passed to ScrollItemTemplate.Tem when a gift bubble grants food.
    /// </summary>
    protected string[] foodStringArr = new string[] { "Pop_01", "Pop_02", "Pop_03", "Pop_04", "Apple_01", "Apple_02", "Grape", "Lemon", "Cake_01", "Cake_02" };

    #region Unity Interface
    protected override PageNumber GetPageNum()
    {
        return PageNumber.P003;
    }

    protected override void SuperAwake()
    {
        // Initialize runs after base setup, so every reference the handlers use is ready before
        // SuperStart.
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
        // Invoke calls the method by its name string after 1 s, so renaming delaySceneLockPanel
        // stops the lock check without a compile error.
        Invoke("delaySceneLockPanel", 1f);
    }

    protected override void OnExit()
    {
        base.OnExit();
    }
    //重置气泡集合
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
        // BubbleQueue is static and so survives this scene object; replacing it gives the next
        // P003Scene instance an empty queue.
        P003GigtBubble.BubbleQueue = new Queue<P003GigtBubble>();
    }

    protected override void OnNotifySnapshotBefore()
    {
        base.OnNotifySnapshotBefore();

        // Tips are only enabled from the Bubble stage onward (see OnStateEnter), so they are
        // hidden for the snapshot only in those stages.
        if (mCurState == E_P003State.Bubble || mCurState == E_P003State.Water || mCurState == E_P003State.Wipe || mCurState == E_P003State.Perfume)
        {
            tips.TipsEnable = false;
        }
    }

    protected override void OnNotifySnapshotAfter()
    {
        base.OnNotifySnapshotAfter();

        // Restores the tips hidden in OnNotifySnapshotBefore, under the same stage test.
        if (mCurState == E_P003State.Bubble || mCurState == E_P003State.Water || mCurState == E_P003State.Wipe || mCurState == E_P003State.Perfume)
        {
            tips.TipsEnable = true;
        }
    }

    protected override void OnClickNextBtn()
    {
        // Loads P004 through the loading scene, then runs exit cleanup.
        GotoScene(PageNumber.P004.ToString(), "LoadingScene");
        OnExit();
    }
    #endregion

    private float TempAlpha
    {
        // Each set pushes the value to the shader's "_Lerp", which lets the dust stage's finishing
        // tween fade the material.
        get { return tempAlpha; }
        set { 
            tempAlpha = value;
            mHorseSkinMaterial.SetFloat("_Lerp", tempAlpha);
        } 
    }

    private float EyesLayerWeight
    {
        // Setter writes animator layer 1's weight, so tweening this property animates the eyes.
        get { return eyesLayerWeight; }
        set
        {
            eyesLayerWeight = value;
            mHorse.OldAnimatorEntity.mAnimator.SetLayerWeight(1, eyesLayerWeight);
        }
    }

    #region Initialize

    protected void Initialize()
    {
        // Order matters: ParticleDic must exist before InitFog and InitTrayContainerEvent read and
        // extend it, and mHorse must be found before the cloth, material and tips lookups beneath
        // it.
        GameObject UI_Root = GameObject.Find("UI Root");
        GameObject Art_Root = GameObject.Find("Art");
        // Entities
        mHorse = WJUtils.FindGameObjectByName(Art_Root, "Horse").AddComponent<P003Horse>();
        // Copied once here, so later inspector changes to HorseRotateSpeed do not reach the horse.
        mHorse.RotateSpeed = HorseRotateSpeed;

        // ParticleContainer
        GameObject ParticleContainer = WJUtils.FindGameObjectByName(Art_Root, "ParticleContainer");
        ParticleDic = new Dictionary<string, ParticleSystem>();
        for (int i = 0; i < ParticleContainer.transform.childCount; i++)
        {
            if (!ParticleDic.ContainsKey(ParticleContainer.transform.GetChild(i).name))
            {
                ParticleSystem particle = ParticleContainer.transform.GetChild(i).GetComponent<ParticleSystem>();
                particle.Stop();
                ParticleDic.Add(ParticleContainer.transform.GetChild(i).name, particle);
            }
        }
        // ParticleContainer
        InitHorseCloth(Art_Root);
        InitBathMaterial();
        InitFog();
        InitTrayContainerEvent(UI_Root);
        GiftBubblePanelParent = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "GiftBubblePanel");
        tips = WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "P003_tips").AddComponent<P003tips>();
        // Tips stay off until OnStateEnter reaches the Bubble stage.
        tips.TipsEnable = false;
        ReferWaterPos = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "ReferWaterPos").transform.position;
        // Converted to screen space once, because FaceToPoint compares it with tool positions
        // taken through UICamera in screen space.
        ReferWaterPos = Camera.main.WorldToScreenPoint(ReferWaterPos);
        WaterColliderTF = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "WaterCollider").transform;
        mHeartOrigin = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Screen_Center").transform;
        mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "BubbleRoot");
        // mCurState is still None, so the tree tray moves in after 2 s without a move-out.
        ChangeState(E_P003State.Tree, 2f);
        Invoke("PlayBathSound", 0.1f);
    }


    protected void InitBathMaterial()
    {
        // Renderer.materials returns instance copies, so slot 1 is replaced in the array and
        // written back. The instance is then re-read to get the material the renderer actually
        // uses.
        Material[] mat = WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "Horse").GetComponent<SkinnedMeshRenderer>().materials;
        mat[1] = Resources.Load<Material>("Entities/Character/Materials/Horse_Dirty");
        WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "Horse").GetComponent<SkinnedMeshRenderer>().materials = mat;
        mHorseSkinMaterial = WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "Horse").GetComponent<SkinnedMeshRenderer>().materials[1];
        Texture2D texture = Resources.Load<Texture>("Entities/Character/Texture/Horse_d_dirty") as Texture2D;
        // The dirt texture is re-created through EncodeToPNG and LoadImage as an RGBA32 copy, so
        // SetPixel in OnDustMoving edits this copy rather than the loaded asset.
        mHorseDust = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        mHorseDust.LoadImage(texture.EncodeToPNG());
        mHorseSkinMaterial.SetTexture("_Water", mHorseDust); // Material
        // _Lerp starts at 1; the later stages drive it down, up and down again.
        mHorseSkinMaterial.SetFloat("_Lerp", 1f); // Material
    }

    protected void InitTrayContainerEvent(GameObject UI_Root)
    {
        // TrayContainer_i is stored at index i, which must equal the E_P003State value of the
        // stage it serves.
        mTrayContainer = new List<TrayContainer>();
        for (int i = 0; i < 6; i++)
        {
            GameObject TrayContainer = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TrayContainer_" + i);
            TrayContainer TempTray = TrayContainer.GetComponent<TrayContainer>();
            mTrayContainer.Add(TempTray);
        }
        // 初始化刷子
        mTrayContainer[0].OnTouchBegin += OnTreebrushTouchBegin;
        mTrayContainer[0].OnTouchEnd += OnTreebrushTouchEnd;
        mTrayContainer[0].OnMoving += OnTreebrushMoving;
        mTrayContainer[0].OnGoBack += OnTreebrushGoback;
        /// 初始化洗刷子
        mTrayContainer[1].OnTouchBegin += OnDustTouchBegin;
        mTrayContainer[1].OnTouchEnd += OnDustTouchEnd;
        mTrayContainer[1].OnMoving += OnDustMoving;
        mTrayContainer[1].OnGoBack += OnDustGoback;
        /// 初始化泡泡枪
        mTrayContainer[2].OnTouchBegin += OnBubbleTouchBegin;
        mTrayContainer[2].OnTouchEnd += OnBubbleTouchEnd;
        mTrayContainer[2].OnMoving += OnBubbleMoving;
        mTrayContainer[2].OnGoBack += OnBubbleGoback;
        // Length 1 means one bubble plus its mirror per spraying move.
        TempBubbles = new GameObject[1]; // 泡泡枪临时泡泡队列

        /// 水壶
        mTrayContainer[3].OnTouchBegin += OnWaterTouchBegin;
        mTrayContainer[3].OnTouchEnd += OnWaterTouchEnd;
        mTrayContainer[3].OnMoving += OnWaterMoving;
        mTrayContainer[3].OnGoBack += OnWaterGoback;
        // Stopped so the water only sprays between OnWaterTouchBegin and OnWaterTouchEnd.
        WJUtils.FindGameObjectByNameInAllChildren(mTrayContainer[3].gameObject, "water").GetComponent<ParticleSystem>().Stop();

        // 吹吹枪
        mTrayContainer[4].OnTouchBegin += OnWipeTouchBegin;
        mTrayContainer[4].OnTouchEnd += OnWipeTouchEnd;
        mTrayContainer[4].OnMoving += OnWipeMoving;
        mTrayContainer[4].OnGoBack += OnWipeGoback;
        // Registers the dryer's particle system under "blower" for the wipe handlers, unless a
        // scene particle already uses that key.
        if (!ParticleDic.ContainsKey("blower"))
        {
            ParticleDic.Add("blower", mTrayContainer[4].GetComponentInChildren<ParticleSystem>());
        }

        // 喷壶
        mTrayContainer[5].OnTouchBegin += OnPerfumeTouchBegin;
        mTrayContainer[5].OnTouchEnd += OnPerfumeTouchEnd;
        mTrayContainer[5].OnMoving += OnPerfumeMoving;
        mTrayContainer[5].OnGoBack += OnPerfumeGoback;
        // Perfume completion comes from this P003Perfume event, not from the Moving handler.
        mTrayContainer[5].gameObject.GetComponentInChildren<P003Perfume>().OnPerfumeFinish += OnPerfumeFinish;
        PerfumeAni = mTrayContainer[5].GetComponentInChildren<Animation>();

    }

    protected void InitHorseCloth(GameObject Art_Root)
    {
        // The tail prefab is placed under the "Horsetail" node, while the mane is rebound by
        // Skin2Skeleton to the bones under "Bip001" and then parented to the horse.
        DefaultDressupTemplate templateHair = DefaultDressupTemplate.Tem("horse:Horsetail");
        WJUtils.InstantiatePrefab(templateHair.ResName, WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "Horsetail"));

        templateHair = DefaultDressupTemplate.Tem("horse:Mane");
        GameObject goMane = WJUtils.InstantiatePrefab(templateHair.ResName);
        Transform[] trans = WJUtils.FindGameObjectByNameInAllChildren(mHorse.gameObject, "Bip001").GetComponentsInChildren<Transform>();
        GameObject skinToBone = WJUtils.Skin2Skeleton(goMane, trans).gameObject;
        skinToBone.transform.parent = mHorse.gameObject.transform;

        Texture cleanTexture = Resources.Load<Texture>("Entities/Character/Texture/clean");
        // Both tattoo meshes get the clean texture on their first material.
        WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "horsetattoo_back").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = cleanTexture;
        WJUtils.FindGameObjectByNameInAllChildren(Art_Root, "horsetattoo_front").GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture = cleanTexture;
    }

    protected void InitFog()
    {
        // Plays only if ParticleContainer has a child named "fog".
        if (ParticleDic.ContainsKey("fog"))
        {
            ParticleDic["fog"].Play();
        }
    }
    // 新气泡生成函数
    protected void InitGiftBubble()
    {
        // Random.Range on ints excludes the upper bound: 3 in 10 bubbles carry a reward, and 1 in
        // 10 of those is food. That gives 3% food, 27% coins (2 to 10, from Range(2, 11)) and 70%
        // empty bubbles with an empty icon, zero number and null callback.
        string iconStr = string.Empty; // 图标名字+资源路径
        P003GigtBubble.OnBubbleExplode responseOptions = null; // 获得道具处理
        int number = 0; // 数量
        bool iscoin = false;
        // 生成红包比例
        if (Random.Range(0, 10) < 3)
        {
            // 生成道具比例
            if (Random.Range(0,10) < 1)
            {
                string foodName = foodStringArr[Random.Range(0, foodStringArr.Length)];
                ScrollItemTemplate template = ScrollItemTemplate.Tem(foodName);
                iconStr = template.Icon;
                number = 1;
                // The delegate captures foodName and number, so the reward is applied only when
                // the bubble calls it back.
                responseOptions = delegate
                {
                    Singleton<GameProgressData>.Instance.ChangeFood(foodName, number);
                };
            }
            else
            {
                iconStr = "Icon_Gold";
                iscoin = true;
                number = Random.Range(2, 11);
                responseOptions = delegate
                {
                    Singleton<GameProgressData>.Instance.ChangeCoins(number);
                };
            }
        }
        P003GigtBubble.CreatGigtBubble(iconStr, number, iscoin, responseOptions, GiftBubblePanelParent);
    }

    protected void delaySceneLockPanel()
    {
        // The panel pops up unless the spa pack is bought or P003 is free-unlocked; its callback
        // only plays a particle effect.
        bool isUnlock = Common.IsSpaPurchased() || GetFreePanel.IsUnlock("P003");
        if (!isUnlock)
        {
            SceneLockPanel lockPanel = SceneLockPanel.Popup("P003", Store.StoreType.Spa);
            lockPanel.eventCallBack += delegate()
            {
                Common.ShowParticles("Particles/communal/game_get02", Camera.main.gameObject, false, false);
            };
        }
    }

    #endregion

    #region Function
    // 改变游戏场景状态
    protected void ChangeState(E_P003State state, float delay = 0f)
    {
        // With a stage active, the old tray moves out after delay and the new one moves in from
        // the move-out callback; with none, the new tray moves in after delay. mCurState is
        // assigned just after MoveIn is called, and OnStateEnter reads it.
        if (mCurState != E_P003State.None)
        {
            Common.PlaySoundEffect("P003:005");
            mTrayContainer[(int)mCurState].MoveOut(delegate
            {
                mTrayContainer[(int)state].MoveIn(OnStateEnter, 0f);
                mCurState = state;
            }, delay);
        }
        else
        {
            mTrayContainer[(int)state].MoveIn(OnStateEnter, delay);
            mCurState = state;
        }
    }
    // 完成游戏
    protected void Finish()
    {
        // Called once per stage, guarded by each caller's mIsFinish check. The heart callback
        // shows the Next button the first time barValue reaches 1 and drops the gift panel depth
        // back to 9 from the 11 set by the tree brush.
        ParticleDic["finish"].Play();
        Common.PlaySoundEffect("Particles:finish");
        FlyHeart.CreateHeart(mHeartOrigin.position, 0.17f, delegate(float barValue) {
            if (barValue >= 1f && !nextButton.activeSelf)
            {
                ShowNextButton();
                GiftBubblePanelParent.GetComponent<UIPanel>().depth = 9;
            }
        });
    }
    protected void ChangeNextState()
    {
        // Enum arithmetic: after Perfume (5) the result is Count (6), so the final tray only moves
        // out.
        E_P003State state = mCurState + 1;
        if ((int)state < (int)E_P003State.Count)
        {
            ChangeState(state, 0);
        }
        else
        {
            mTrayContainer[(int)mCurState].MoveOut(delegate { }, 0);
        }
    }
    // 新阶段开始时启动的函数： 提示，可拖动等
    protected void OnStateEnter()
    {
        // Gift bubbles start 1 s into the Bubble stage and repeat every SpawnFrequency seconds
        // until the water stage finishes and cancels them by name.
        switch (mCurState)
        {
            case E_P003State.Dust:
                Common.PlaySoundEffect("P003:002");
                break;
            case E_P003State.Bubble:
                InvokeRepeating("InitGiftBubble", 1f, SpawnFrequency);
                Common.PlaySoundEffect("P003:003");
                break;
            case E_P003State.Perfume:
                Common.PlaySoundEffect("P003:004");
                break;
        }

        if (mCurState == E_P003State.Bubble || mCurState == E_P003State.Water || mCurState == E_P003State.Wipe || mCurState == E_P003State.Perfume)
        {
            // From Bubble onward the player may rotate the horse, which the bubble side checks in
            // OnBubbleMoving depend on.
            mHorse.CanRotateHorse = true;
            tips.TipsEnable = true;
            if (mCurState == E_P003State.Bubble)
            {
                // The mesh collider from the tree stage stays off until the bubble gun is touched.
                mHorseMeshCollider.enabled = false;
            }
            if (mCurState == E_P003State.Perfume)
            {
                // Resets the horse collider via SetCollider before the perfume stage, whose spray
                // test only needs a hit on an object named "Horse".
                mHorse.SetCollider(new Vector3(2, 3, 4), new Vector3(0, 2, 0.3f));
            }
        }
        else
        {
            mHorse.CanRotateHorse = false;
            tips.TipsEnable = false;
        }


        if (mCurState == E_P003State.Tree || mCurState == E_P003State.Dust || mCurState == E_P003State.Bubble)
        {
            // Only the tree, dust and bubble tools wiggle as a hint; the water, dryer and perfume
            // tools do not.
            SetBrushShakeEnable(mTrayContainer[(int)mCurState].GetComponentInChildren<DragObject>().gameObject, true, 2f);
        }
        mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
    }
    // 马脸部角度控制
    protected Vector3 FaceToPoint(Vector3 vReferPos, Vector3 vObjectPos, Vector2 xPosZone, Vector2 yPosZone, Vector2 xRotateZone, Vector2 yRotateZone)
    {
        // Maps a screen offset to Euler angles: the horizontal offset drives yaw, and the vertical
        // offset drives pitch. Each offset is clamped to its zone and normalised with only the
        // zone's lower bound magnitude, which gives 0 to 1 for symmetric zones. With the callers'
        // zones, a tool 50 px left and 15 px above the reference gets y = (50+100)/200 = 0.75 →
        // 0.75·90−45 = 22.5 and x = (15+30)/60 = 0.75 → 0.75·15 = 11.25, with z always 0.
        Vector3 vPos = Vector3.zero;
        vPos.x = vObjectPos.y - vReferPos.y;
        vPos.y = vReferPos.x - vObjectPos.x;
        float xp = Mathf.Abs(xPosZone.x);
        float yp = Mathf.Abs(yPosZone.x);
        vPos.y = (Mathf.Clamp(vPos.y, xPosZone.x, xPosZone.y) + xp) / (xp * 2);
        vPos.x = (Mathf.Clamp(vPos.x, yPosZone.x, yPosZone.y) + yp) / (yp * 2);

        float yRange = -yRotateZone.x + yRotateZone.y;
        float xRange = -xRotateZone.x + xRotateZone.y;
        vPos.y = vPos.y * yRange + yRotateZone.x;
        vPos.x = vPos.x * xRange + xRotateZone.x;

        return vPos;
    }
    protected void TurnHorse(bool isBack)
    {
        // DOLocalRotate sets an absolute local angle: false turns to +125° yaw and true to −125°.
        // Each is triggered once, by clearing the left branches and by the dust threshold.
        Vector3 DropFlag = isBack ? Vector3.down : Vector3.up;
        mHorse.OldAnimatorEntity.PlayAnimation("aniTurn", 0.1f, 1, 1f, true);
        mHorse.transform.DOLocalRotate(125 * DropFlag, 1.8f, RotateMode.Fast).OnComplete(delegate {
            mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.5f, 1, 1f, true);
            // Random.Range(5, 8) yields 5, 6 or 7, so the idle interval is 10, 12 or 14.
            mHorse.mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
            mHorse.mRandomIdleController.isEnable = true;
        });
    }
    protected void ShakeHead()
    {
        // Unsubscribes itself first, because OnWaterMoving subscribes it each time it starts a
        // shake; this keeps each shake to one callback.
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= ShakeHead;
        mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f, 1, 1f, true);
        mHorse.mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
        mHorse.mRandomIdleController.isEnable = true;
    }
    protected void CloseEyes()
    {
        myTween.Kill(false);
        // Duration is proportional to the remaining distance: from weight 0 it takes 0.4 s, from
        // 0.5 it takes 0.2 s.
        myTween = DOTween.To(delegate() {
            return EyesLayerWeight;
        }, delegate(float pos) {
            EyesLayerWeight = pos;
        }, 1f, (1f - EyesLayerWeight) * 0.4f).SetEase(Ease.OutSine);
    }
    protected void OpenEyes()
    {
        myTween.Kill(false);
        // Mirrors CloseEyes toward 0: from weight 1 it takes 0.4 s.
        myTween = DOTween.To(delegate() {
            return EyesLayerWeight;
        }, delegate(float pos) {
            EyesLayerWeight = pos;
        }, 0f, (EyesLayerWeight) * 0.4f).SetEase(Ease.OutSine);
    }

    public void SetBrushShakeEnable(GameObject sender, bool isEnable, float intervaltime = 2f)
    {
        // The shake acts on the tool's "Model" child, which is also the tween id, so
        // DOTween.Kill(sender) stops exactly this sequence.
        sender = sender.transform.Find("Model").gameObject;
        mFingerOriginRo = new Vector3(0f, 0f, 0f);
        if (isEnable)
        {
            Quaternion to_3 = Quaternion.Euler(new Vector3(0f, 0f, 20f));
            Quaternion to2 = Quaternion.Euler(new Vector3(0f, 0f, -20f));
            float time = 0.1f;
            DOTween.Kill(sender, false);
            Sequence seq = DOTween.Sequence();
            // One loop waits intervaltime, then makes four 0.1 s swings between −20° and +20° on z
            // and a 0.1 s return to rest. With the default 2 s, a cycle lasts 2.5 s and repeats
            // forever.
            seq.AppendInterval(intervaltime).Append(sender.transform.DOLocalRotateQuaternion(to2, time)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(to_3, time)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(to2, time)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(to_3, time)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(Quaternion.Euler(mFingerOriginRo), time)).SetEase(Ease.InOutSine).SetLoops(-1).SetId(sender);
        }
        else
        {
            DOTween.Kill(sender, false);
            sender.transform.localEulerAngles = mFingerOriginRo;
        }
    }
    // 判断是否在圆形区域内
    protected bool IsInRange(int xPos, int yPos, int xCenter, int yCenter, int distance)
    {
        // Strictly inside the circle: squared distances are compared, so a point exactly on the
        // rim returns false.
        return Mathf.Pow(xPos - xCenter, 2) + Mathf.Pow(yPos - yCenter, 2) < Mathf.Pow(distance, 2);
    }
    // 运动轨迹
    protected double PointToSegDist(int x, int y, int x1, int y1, int x2, int y2)
    {
        // cross is the dot product of (P−A) and (B−A). Zero or less means A is nearest, at least
        // |AB|² means B is nearest, and otherwise P is projected onto the segment. For P=(5,5),
        // A=(0,0), B=(10,0): cross 50, d2 100, r 0.5, foot (5,0), distance 5. A zero-length
        // segment gives cross 0 and returns the distance to A.
        double cross = (x2 - x1) * (x - x1) + (y2 - y1) * (y - y1);
        if (cross <= 0) return Math.Sqrt((x - x1) * (x - x1) + (y - y1) * (y - y1));

        double d2 = (x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1);
        if (cross >= d2) return Math.Sqrt((x - x2) * (x - x2) + (y - y2) * (y - y2));

        double r = cross / d2;
        double px = x1 + (x2 - x1) * r;
        double py = y1 + (y2 - y1) * r;
        return Math.Sqrt((x - px) * (x - px) + (py - y) * (py - y));
    }
    // 播放粒子效果
    protected void PlayEffect(string effectName, Vector3 pos)
    {
        // Killing with complete=true first runs the previous move's OnComplete, so its pending
        // Stop happens before this call decides whether to Play.
        ParticleDic[effectName].transform.DOKill(true);
        if (!ParticleDic[effectName].isPlaying)
        {
            ParticleDic[effectName].Play();
        }
        // The effect follows the given point for 0.2 s and stops when the move ends.
        ParticleDic[effectName].transform.DOMove(pos, 0.2f, false).OnComplete(delegate {
            ParticleDic[effectName].Stop();
        });
    }
    protected void PlayEffect(string effectName)
    {
        ParticleDic[effectName].transform.DOKill(true);
        ParticleDic[effectName].Play();
        // The 0.2 s local rotation serves as the effect's run time; its completion stops the
        // system.
        ParticleDic[effectName].transform.DOLocalRotate(Vector3.up * 90, 0.2f).OnComplete(delegate {
            ParticleDic[effectName].Stop();
        });
    }
    // 播放洗澡声音
    protected void PlayBathSound()
    {
        // Invoked by name 0.1 s after Initialize.
        Common.PlaySoundEffect("P003:001");
    }
    // 重置泡泡枪声音的开关。用于改变泡泡枪声音的播放频率。
    protected void SetPlayedSound()
    {
        // Invoked by name 0.5 s after each foam sound, letting the next sound play.
        hasPlayedSound = false;
    }
    #endregion

    #region Handle
    #region Tree
    // 处理树刷子放开事件
    bool OnTreebrushGoback(DragObject sender)
    {
        // On finish the tool is disabled, the horse's mesh collider is built for the bubble stage,
        // and the stage advances after 0.5 s. Otherwise the hint and shake resume.
        OpenEyes();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            mHorseMeshCollider = mHorse.RefreshMeshCollider("Horse");
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            SetBrushShakeEnable(sender.gameObject, true, 2f);
        }
        return false;
    }
    // 处理树刷子移动事件
    bool OnTreebrushMoving(DragObject sender, Vector2 delta)
    {
        // The tool tilts toward ReferWaterPos, and a ray is cast from the main camera through the
        // screen position of the tool's "ColliderPos" child. Only the first "TreeBranch" hit is
        // handled per move.
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        Vector3 screenPos = sender.transform.position;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        Vector3 angles = FaceToPoint(ReferWaterPos, screenPos, new Vector2(-100f, 100f), new Vector2(-30f, 30f), new Vector2(0f, 15f), new Vector2(-45f, 45f));
        sender.transform.eulerAngles = angles;
        Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        RaycastHit[] hit = Physics.RaycastAll(ray);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.name == "TreeBranch")
            {
                P003TreeBranch TempBranch = hit[i].collider.GetComponent<P003TreeBranch>();
                // Left branches must be cleared first: while mLeftTreeBranchNumber is above zero,
                // hits on other branches do nothing. The last left branch turns the horse and
                // sends the tool home.
                if (TempBranch.IsLeftTreeBranch && mHorse.mLeftTreeBranchNumber > 0)
                {
                    mHorse.mLeftTreeBranchNumber--;
                    if (mHorse.mLeftTreeBranchNumber == 0)
                    {
                        TurnHorse(false);
                        sender.GoBack(true);
                    }
                    TempBranch.Fall(1f, 360);
                    // Each fallen branch adds 0.17 to the tree progress bar.
                    mTrayContainer[0].IncreaseValue(0.17f);
                    Common.PlaySoundEffect("P003:006");
                }
                else if (mHorse.mLeftTreeBranchNumber == 0)
                {
                    mHorse.mRightTreeBranchNumber--;
                    TempBranch.Fall(1f, 360);
                    mTrayContainer[0].IncreaseValue(0.17f);
                    Common.PlaySoundEffect("P003:006");
                }
                break;
            }
        }
        // 所有树枝落下
        if (mHorse.mTreeBranchNumber == 0 && !mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }
        return false;
    }

    bool OnTreebrushTouchEnd(DragObject sender)
    {
        // Clearing the flag makes the next drag reapply ToolsOffset.
        hasBeingDragOut = false;
        return false;
    }
    // 处理树刷子按下事件
    bool OnTreebrushTouchBegin(DragObject sender)
    {
        // Raises the gift panel above its finished depth of 9 while the first tool is used.
        GiftBubblePanelParent.GetComponent<UIPanel>().depth = 11;
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2f);
        CloseEyes();
        
        return false;
    }
    #endregion

    #region Dust
    // 处理洗刷子放开事件
    protected bool OnDustGoback(DragObject sender)
    {
        // Same flow as the tree brush, except no collider is built on finish.
        OpenEyes();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            SetBrushShakeEnable(sender.gameObject, true, 2f);
        }
        return false;
    }
    //// 处理洗刷子移动事件
    protected bool OnDustMoving(DragObject sender, Vector2 delta)
    {
        // Scrubs the dirt texture along the stroke from lastUV to the current hit, but only for
        // hits on the horse's non-convex "Horse" mesh collider. RaycastHit.textureCoord is
        // meaningful only for non-convex MeshColliders.
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        Vector3 screenPos = sender.transform.position;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        Vector3 angles = FaceToPoint(ReferWaterPos, screenPos, new Vector2(-100f, 100f), new Vector2(-30f, 30f), new Vector2(0f, 15f), new Vector2(-45f, 45f));
        sender.transform.eulerAngles = angles;
        Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        RaycastHit[] hit = Physics.RaycastAll(ray);
        for (int i = 0; i < hit.Length; i++)
        {
            MeshCollider TempMesh = hit[i].collider as MeshCollider;
            if (TempMesh != null && TempMesh.transform == mHorse.transform.Find("Horse") && !TempMesh.convex)
            {
                // Both UV components are scaled by the texture width to get pixel coordinates.
                Vector2 uv = hit[i].textureCoord * mHorseDust.width;
                if (lastUV != Vector2.zero)
                {
                    Vector2 UV = uv - lastUV;
                    Vector2 absUV = new Vector2(Mathf.Abs(UV.x), Mathf.Abs(UV.y));
                    float fLine = absUV.x / absUV.y;
                    // Pads the scan box so that xOffset² + fDivide² = BrushBlock². With BrushBlock
                    // 20 and a move of dx 30, dy 40: fLine 0.75, fDivide = √(400/1.5625) = 16,
                    // xOffset 12.
                    float fDivide = Mathf.Sqrt(Mathf.Pow((float)BrushBlock, 2) / (Mathf.Pow(fLine, 2) + 1));
                    float xOffset = fLine * fDivide;
                    int minX = (int)(Mathf.Min(uv.x, lastUV.x) - xOffset);
                    int maxX = (int)(Mathf.Max(uv.x, lastUV.x) + xOffset);
                    int minY = (int)(Mathf.Min(uv.y, lastUV.y) - fDivide);
                    int maxY = (int)(Mathf.Max(uv.y, lastUV.y) + fDivide);
                    Color px;
                    int brushSuccessRate = 0;
                    Color dustColor = new Color(0, 0, 0, 0.3f);
                    for (int k = minX; k < maxX; k++)
                    {
                        for (int l = minY; l < maxY; l++)
                        {
                            // Only pixels within BrushBlock of the stroke segment are touched;
                            // exceptions from pixel access are swallowed.
                            if (PointToSegDist(k, l, (int)uv.x, (int)uv.y, (int)lastUV.x, (int)lastUV.y) < BrushBlock)
                            {
                                try
                                {
                                    px = mHorseDust.GetPixel(k, l);
                                    if (px.a > 0.001f)
                                    {
                                        brushSuccessRate++;
                                        pointCount++;
                                        // Subtracting dustColor lowers only alpha, by 0.3, leaving
                                        // RGB unchanged.
                                        mHorseDust.SetPixel(k, l, px - dustColor);// 水印颜色
                                    }
                                }
                                catch
                                {
                                    
                                }
                            }
                        }
                    }
                    // The dust effect and sound play only when this move scrubbed more than 200
                    // pixel hits.
                    if (brushSuccessRate > 200 && !mTrayContainer[(int)mCurState].mIsFinish)
                    {
                        PlayEffect("dust", hit[i].point);
                        Common.PlaySoundEffect("Particles:dust");
                    }
                }
                lastUV = uv;
                // Apply uploads the edited pixels to the GPU after every horse hit, so the
                // scrubbed area shows immediately.
                mHorseDust.Apply();
                
                // Runs once: at AreaRate.x the horse turns and the tool is sent back to the tray.
                if (!IsDustTurned && ((pointCount / (mHorseDust.width * mHorseDust.height)) >= AreaRate.x))
                {
                    IsDustTurned = true;
                    TurnHorse(true);
                    sender.GoBack(true);
                }
            }
        }
        // The bar fills relative to AreaRate.y. For a 512×512 texture and AreaRate.y 0.5, it is
        // full at 131072 hits.
        mTrayContainer[1].ChangeValueTo((pointCount / (mHorseDust.width * mHorseDust.height)) / AreaRate.y);
        if (pointCount / (mHorseDust.width * mHorseDust.height) >= AreaRate.y && !mTrayContainer[(int)mCurState].mIsFinish)
        {           
            mTrayContainer[(int)mCurState].mIsFinish = true;
            // On finish the material's _Lerp fades from its current value to 0 over 3 s through
            // the TempAlpha setter.
            DOTween.To(delegate()
            {
                return TempAlpha;
            }, delegate(float pos)
            {
                TempAlpha = pos;
            }, 0f, 3f);
            Finish();
        }
        return false;
    }
    protected bool OnDustTouchEnd(DragObject sender)
    {
        // Resets the per-drag offset flag.
        hasBeingDragOut = false;
        return false;
    }
    protected bool OnDustTouchBegin(DragObject sender)
    {
        // Hides the hint, stops the shake and closes the eyes while scrubbing.
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2f);
        CloseEyes();
        return false;
    }
    #endregion

    #region Bubble
    protected bool OnBubbleGoback(DragObject sender)
    {
        OpenEyes();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            // Swaps the "_Water" texture for the wet one and sets _Lerp to 0, so the water stage
            // can raise it through UpdateWaterRate.
            mHorseSkinMaterial.SetTexture("_Water", Resources.Load<Texture>("Entities/Character/Texture/Horse_d_water")); ; // Material
            mHorseSkinMaterial.SetFloat("_Lerp", 0f); // Material
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            SetBrushShakeEnable(sender.gameObject, true, 2f);
        }
        return false;
    }
    /// <summary>
    /// Foam is sprayed only where the ray hits the mesh collider named "Horse" at world height
    /// between 0.95 and 2.
    /// </summary>
    protected bool OnBubbleMoving(DragObject sender, Vector2 delta)
    {
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        float yAgnle = mHorse.transform.localEulerAngles.y;
        Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        RaycastHit[] hit = Physics.RaycastAll(ray);
        bool canShoot = false;
        Vector3 RayHitPoint = Vector3.zero;
        for (int i = 0; i < hit.Length; i++)
        {
            MeshCollider TempMesh = hit[i].collider as MeshCollider;
            if (TempMesh != null)
            {
                if (TempMesh.name == "Horse")
                {
                    if (hit[i].point.y > 0.95f)
                    {
                        if (hit[i].point.y < 2f)
                        {
                            canShoot = true;
                            RayHitPoint = hit[i].point;
                            break;
                        }
                    }
                }
            }
            // 泡泡
            if (hit[i].collider.name == "bubble")
            {
                P003Bubble TempBubble = hit[i].transform.GetComponent<P003Bubble>();
                if (TempBubble)
                {
                    // A bubble hit ends the scan, and with it any chance to set canShoot, unless
                    // the horse faces left (yaw 210–330) and the bubble is IsLeft, or faces right
                    // (yaw 30–150) and it is not.
                    if (yAgnle < 330f && yAgnle > 210f) //左边
                    {
                        if (!TempBubble.IsLeft)
                        {
                            break;
                        }
                    }
                    else if (yAgnle < 150f && yAgnle > 30f) // 右边区域
                    {
                        if (TempBubble.IsLeft)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        // init bubble
        if (canShoot && BubbleCount < 400f)
        {
            if (!hasPlayedSound)
            {
                hasPlayedSound = true;
                Invoke("SetPlayedSound", 0.5f);
                Common.PlaySoundEffect("P003:007");
            }
            for (int i = 0; i < TempBubbles.Length; i++)
            {
                // Random.Range(1, 4) picks cream_01, cream_02 or cream_03; the name "bubble" lets
                // the raycast checks here and in OnWaterMoving recognise it.
                GameObject TempBubble = WJUtils.InstantiatePrefab("Entities/Items/Prefab/cream_0" + Random.Range(1, 4), mBubbleRoot.gameObject);
                TempBubble.name = "bubble";
                if (i == 0)
                {
                    TempBubble.transform.position = RayHitPoint;
                }
                else
                {
                    TempBubble.transform.position = RayHitPoint + new Vector3(Random.Range(0f, 0.1f), Random.Range(0f, 0.1f), Random.Range(0f, 0.1f));
                }
                TempBubble.transform.localScale = Vector3.one;
                TempBubbles[i] = TempBubble;
                Vector3 toVec = Vector3.one * Random.Range(BubbleMinScale, BubbleMaxScale);
                TempBubble.transform.DOScale(toVec, 0.2f);
                TempBubble.AddComponent<P003Bubble>().IsLeft = yAgnle < 180f;
                // BubbleCount and the bar count the target scale at once, before the 0.2 s grow
                // finishes. If scales average 1, about 75 spraying moves (two bubbles each) reach
                // 150.
                BubbleCount += toVec.y;
                mTrayContainer[2].IncreaseValue((toVec.y / BubbleMaxNum));
            }

            for (int i = 0; i < TempBubbles.Length; i++)
            {
                Vector3 tempLocalPosition = TempBubbles[i].transform.localPosition;
                // The twin is placed by negating local x under mBubbleRoot, mirroring it across
                // the root's local YZ plane, and gets the opposite IsLeft.
                tempLocalPosition = new Vector3(-tempLocalPosition.x, tempLocalPosition.y, tempLocalPosition.z);// 镜像
                GameObject TempBubble = WJUtils.InstantiatePrefab("Entities/Items/Prefab/cream_0" + Random.Range(1, 4), mBubbleRoot.gameObject);
                TempBubble.name = "bubble";
                TempBubble.transform.localPosition = tempLocalPosition;
                TempBubble.transform.localScale = Vector3.one;
                Vector3 toVec = Vector3.one * Random.Range(BubbleMinScale, BubbleMaxScale);
                TempBubble.transform.DOScale(toVec, 0.2f);
                TempBubble.AddComponent<P003Bubble>().IsLeft = !(yAgnle < 180f);
                BubbleCount += toVec.y;
                mTrayContainer[2].IncreaseValue((toVec.y / BubbleMaxNum));
            }
        } // if()

        // Finishes once the summed scale reaches BubbleMaxNum (150).
        if (BubbleCount >= BubbleMaxNum && !mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }
        return false;
    }
    protected bool OnBubbleTouchEnd(DragObject sender)
    {
        hasBeingDragOut = false; 
        // The horse mesh collider is enabled only while the gun is held; OnBubbleTouchBegin turns
        // it back on.
        mHorseMeshCollider.enabled = false;
        return false;
    }
    protected bool OnBubbleTouchBegin(DragObject sender)
    {
        CloseEyes();
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2f);
        mHorseMeshCollider.enabled = true;
        return false;
    }
    #endregion

    #region Water
    protected bool OnWaterGoback(DragObject sender)
    {
        OpenEyes();
        // Completion is judged by mBubbleRoot having no children left. The check is repeated here
        // as well as in OnWaterMoving, and it also stops gift bubble spawning.
        if (mBubbleRoot.transform.childCount == 0 && !mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            CancelInvoke("InitGiftBubble");
            Finish();
        }
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
        }
        return false;
    }
    protected bool OnWaterMoving(DragObject sender, Vector2 delta)
    {
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        Vector3 screenPos = sender.transform.position;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        Vector3 angles = FaceToPoint(ReferWaterPos, screenPos, new Vector2(-100f, 100f), new Vector2(-30f, 30f), new Vector2(0f, 15f), new Vector2(-45f, 45f));
        sender.transform.eulerAngles = angles;
        Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        Vector3 RayHitPoint = Vector3.zero;
        RaycastHit[] hit = Physics.RaycastAll(ray);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.name == "Horse")
            {
                // A hit on the horse more than 2.1 units above its origin starts the shake
                // animation once, with ShakeHead restoring idle when it completes.
                if (hit[i].point.y > (mHorse.transform.position.y + 2.1f))
                {
                    if (!mHorse.OldAnimatorEntity.IsPlaying("aniShake"))
                    {
                        mHorse.OldAnimatorEntity.PlayAnimation("aniShake", 0.1f, 1, 1f, true);
                        mHorse.OldAnimatorEntity.OnAnimationCompleted += ShakeHead;
                    }
                }
            }
            if (hit[i].collider.name == "bubble")
            {
                // Only the first bubble hit per move is used: WaterColliderTF moves there and the
                // "water" effect plays, if registered.
                WaterColliderTF.position = hit[i].point;
                if (ParticleDic.ContainsKey("water"))
                {
                    ParticleDic["water"].transform.position = RayHitPoint;
                    ParticleDic["water"].Play();
                    Common.PlaySoundEffect("Particles:water");
                }
                break;
            }
        }
        // update bubble percent
        float percent = (BubbleCount - (mBubbleRoot.transform.childCount * BubbleMinScale)) / BubbleCount;
        percent = Mathf.Clamp(percent, 0f, 1f);
        mTrayContainer[3].ChangeValueTo(percent);
        if (mBubbleRoot.transform.childCount == 0 && !mTrayContainer[(int)mCurState].mIsFinish)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            CancelInvoke("InitGiftBubble");
            Finish();
        }
        return false;
    }
    protected bool OnWaterTouchEnd(DragObject sender)
    {
        // Stops the spray and the per-frame material update started in OnWaterTouchBegin.
        ParticleSystem water = WJUtils.FindGameObjectByName(sender.gameObject, "water").GetComponent<ParticleSystem>();
        water.Stop();
        Common.StopSoundEffect("Particles:water");
        hasBeingDragOut = false;
        CancelInvoke("UpdateWaterRate");
        return false;
    }
    protected bool OnWaterTouchBegin(DragObject sender)
    {
        CloseEyes();
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        ParticleSystem water = WJUtils.FindGameObjectByName(sender.gameObject, "water").GetComponent<ParticleSystem>();
        water.Play();
        Common.PlaySoundEffect("Particles:water");
        // Runs UpdateWaterRate every 0.02 s while the can is held; OnWaterTouchEnd cancels it by
        // name.
        InvokeRepeating("UpdateWaterRate", 0f, 0.02f);
        return false;
    }

    protected void UpdateWaterRate()
    {
        // Uses the same estimate as OnWaterMoving, so the wet texture shows in proportion to the
        // foam removed.
        float percent = (BubbleCount - (mBubbleRoot.transform.childCount * BubbleMinScale)) / BubbleCount;
        percent = Mathf.Clamp(percent, 0f, 1f);
        mHorseSkinMaterial.SetFloat("_Lerp", percent);
    }
    #endregion

    #region Wipe
    protected bool OnWipeGoback(DragObject sender)
    {
        OpenEyes();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            // Puts the dryer model back to its resting yaw of −40°; this tool has no shake hint.
            mTrayContainer[(int)mCurState].GetComponentInChildren<DragObject>().transform.Find("Model").GetChild(0).eulerAngles = new Vector3(0f, -40f, 0f);
        }
        return false;
    }
    protected bool OnWipeMoving(DragObject sender, Vector2 delta)
    {
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        Vector3 screenPos = sender.transform.position;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        Vector3 angles = FaceToPoint(ReferWaterPos, screenPos, new Vector2(-100f, 100f), new Vector2(-30f, 30f), new Vector2(0f, 15f), new Vector2(-45f, 45f));
        sender.transform.Find("Model").GetChild(0).eulerAngles = angles;
        // Each move lowers _Lerp by 0.005, starting from whatever the water stage left. From 1,
        // about 181 moves bring it below 0.1, which snaps it to 0 and finishes.
        float blendAlpha = mHorseSkinMaterial.GetFloat("_Lerp") - 0.005f;
        blendAlpha = Mathf.Clamp(blendAlpha, 0, 1f);
        mTrayContainer[4].ChangeValueTo((1 - blendAlpha));
        mHorseSkinMaterial.SetFloat("_Lerp", blendAlpha);
        if (mHorseSkinMaterial.GetFloat("_Lerp") < 0.1f && !mTrayContainer[(int)mCurState].mIsFinish)
        {
            mHorseSkinMaterial.SetFloat("_Lerp", 0f);
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }
        
        return false;
    }
    protected bool OnWipeTouchEnd(DragObject sender)
    {
        // The blower particles and sound run only between touch begin and touch end.
        ParticleDic["blower"].Stop();
        Common.StopSoundEffect("P003:009");
        hasBeingDragOut = false;
        return false;
    }
    protected bool OnWipeTouchBegin(DragObject sender)
    {
        CloseEyes();
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        ParticleDic["blower"].Play();
        Common.PlaySoundEffect("P003:009");
        return false;
    }
    #endregion

    #region Perfume
    protected bool OnPerfumeGoback(DragObject sender)
    {
        OpenEyes();
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
            // After the last stage the tray is locked, the hint is hidden, random idles are
            // switched off and the horse is marked finished.
            mTrayContainer[(int)mCurState].SetColliderEnable(false);
            mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
            mHorse.OldAnimatorEntity.OnAnimationCompleted += null;
            mHorse.mRandomIdleController.enabled = false;
            mHorse.mGameFinish = true;
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            // Restores the perfume model's resting yaw of −40° while the stage is unfinished.
            mTrayContainer[(int)mCurState].GetComponentInChildren<DragObject>().transform.Find("Model").GetChild(0).eulerAngles = new Vector3(0f, -40f, 0f);
        }
        return false;
    }
    protected bool OnPerfumeMoving(DragObject sender, Vector2 delta)
    {
        if (!hasBeingDragOut)
        {
            hasBeingDragOut = true;
            Vector3 realPos = sender.GetRealPos() + ToolsOffset;
            sender.SetRealPos(realPos);
        }
        Vector3 screenPos = sender.transform.position;
        screenPos = UICamera.mainCamera.WorldToScreenPoint(screenPos);
        Vector3 angles = FaceToPoint(ReferWaterPos, screenPos, new Vector2(-100f, 100f), new Vector2(-30f, 30f), new Vector2(0f, 15f), new Vector2(-45f, 45f));
        sender.transform.Find("Model").GetChild(0).eulerAngles = angles;
        Vector3 colliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(colliderPos));
        bool canShoot = false;
        RaycastHit[] hit = Physics.RaycastAll(ray);
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.name == "Horse")
            {
                // Any ray hit on a collider named "Horse" counts as a valid spray.
                canShoot = true;
                break;
            }
        }
        if (canShoot)
        {
            PerfumeAni.Play("perfume");
            PerfumeAni.wrapMode = WrapMode.Loop;
            sender.gameObject.GetComponentInChildren<ParticleSystem>().Play();
            // The looping sound starts only when it is not already playing, so continuous moves do
            // not restart it.
            if (!Common.IsPlaySoundEffect("Particles:perfume"))
            {
                Common.PlaySoundEffect("Particles:perfume");
            }
        }
        else
        {
            PerfumeAni.Stop();
            PerfumeAni.clip = null;
            sender.gameObject.GetComponentInChildren<ParticleSystem>().Stop();
            Common.StopSoundEffect("Particles:perfume");
        }
        if (!mTrayContainer[(int)mCurState].mIsFinish)
        {
            // After the stage finishes, moves no longer switch the P003Perfume component on.
            sender.GetComponent<P003Perfume>().SetPerfumeEnable(canShoot);
        }

        // The bar mirrors P003Perfume.mProgress, and that component raises OnPerfumeFinish when
        // done.
        mTrayContainer[5].ChangeValueTo(sender.GetComponent<P003Perfume>().mProgress);
        
        return false;
    }
    protected bool OnPerfumeTouchEnd(DragObject sender)
    {
        // Releasing the bottle stops the spray, its animation, particles and sound.
        sender.GetComponent<P003Perfume>().SetPerfumeEnable(false);
        PerfumeAni.Stop();
        PerfumeAni.clip = null;
        sender.gameObject.GetComponentInChildren<ParticleSystem>().Stop();
        Common.StopSoundEffect("Particles:perfume");
        hasBeingDragOut = false;
        return false;
    }
    protected bool OnPerfumeTouchBegin(DragObject sender)
    {
        CloseEyes();
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        return false;
    }
    protected void OnPerfumeFinish(P003Perfume perfume)
    {
        // Marks whichever tray is current as finished, so this event must only fire during the
        // Perfume stage.
        mTrayContainer[(int)mCurState].mIsFinish = true;
        Finish();
    }
    #endregion
    #endregion
}
