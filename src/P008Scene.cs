/*
 * Runs a staged room-cleaning mini-game: the player unlocks a door with one of six keys, clears
 * dust, spreads bubbles, washes them away, then picks a carpet and a wallpaper from scroll lists.
 * Each stage owns the P008TrayContainer whose list index equals its E_P008State value. ChangeState
 * moves the current tray out and the next one in, and OnStateEnter then shows that tray's finger
 * tip. Drag handlers set the tray's mIsFinish and call Finish; on go-back they schedule
 * ChangeNextState. Initialize, run from SuperAwake, fills every field the handlers read, so it
 * must run before any input arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class P008Scene : PMiniGame
{
    /// <summary>
    /// Values double as indexes into mTrayContainer: Unlock is 0 through WallPaper 5. Count (6) is
    /// both the number of trays built in InitTrayContainerEvent and the end marker tested in
    /// ChangeNextState.
    /// </summary>
    public enum E_P008State
    {
        None=-1,
        Unlock,
        Dust,
        Bubble,
        Water,
        Carpet,
        WallPaper,
        Count
    }
    /// <summary>
    /// Stays None until the first ChangeState call. Handlers index mTrayContainer with this value,
    /// so they may only fire once a real stage has been entered.
    /// </summary>
    protected E_P008State mCurState = E_P008State.None;
    protected P008Horse mHorse;
    protected List<P008TrayContainer> mTrayContainer;

    protected Transform mHeartOrigin;

    /// <summary>
    /// Set by LoadLock to a value from 1 to 6; a key opens the lock when its clone's name contains
    /// this digit.
    /// </summary>
    protected int mLockIndex = -1;

    /// <summary>
    /// Rest rotation shared by SetBrushShakeEnable and SetKeysShakeEnable; every call to either one
    /// overwrites it.
    /// </summary>
    protected Vector3 mFingerOriginRo;
    protected P008Camera mCamera;
    protected Animator mDoor;
    protected GameObject mLock;
    protected Transform mLock01;
    protected P008KeysContainer mKeyContainer;
    /// <summary>
    /// Parent of the cloned key while it is inserted; it wobbles on a wrong key and turns 90
    /// degrees on the right one.
    /// </summary>
    protected Transform mKeyShakeParent;
    protected GameObject mKeysParent; 
    /// <summary>
    /// Holds both the lock and the key container; it is destroyed once the opened lock has dropped
    /// away.
    /// </summary>
    protected GameObject lockPos;
  
    protected MeshRenderer mFloorRender;
    /// <summary>
    /// Floor material whose alpha the dust step fades; the carpet selection replaces it.
    /// </summary>
    protected Material mFloorMaterial;
    protected MeshRenderer mWallRender;

    //foam
    protected Transform mFloor;
    /// <summary>
    /// Parent of every spawned bubble; the water step counts its children to decide when washing is
    /// done.
    /// </summary>
    protected GameObject mBubbleRoot;
    /// <summary>
    /// Target for BubbleCount, which sums bubble end scales rather than counting bubbles. With an
    /// average end scale of 2, about 75 bubbles reach 150.
    /// </summary>
    protected int BubbleMaxNum = 150;
    protected float BubbleCount = 0f;
    /// <summary>
    /// Inspector bounds for each bubble's random end scale in OnBubbleMoving.
    /// </summary>
    [Range(0.1f, 10f)]
    public float BubbleMinScale;
    [Range(0.1f, 10f)]
    public float BubbleMaxScale;
    /// <summary>
    /// Debounce gate for OnSelectedItem: cleared after each selection and set again 0.3 s later by
    /// ChangeToChange.
    /// </summary>
    protected bool mCanChange = true;
    /// <summary>
    /// OnBubbleMoving spawns its second bubble only while this holds a non-zero position.
    /// </summary>
    protected Vector3 mLastColliderPos = Vector3.zero;

    /// <summary>
    /// Moved by OnWaterMoving to the point where the water ray meets a bubble.
    /// </summary>
    protected Transform WaterColliderTF;
    /// <summary>
    /// Shown while purchased coins fly to the coin label; hidden in the fly callback.
    /// </summary>
    protected GameObject FlyCoinsMask;
    /// <summary>
    /// Forwards to the camera's next point and passes the completion callback through.
    /// </summary>
    public void MoveCamera(AnimatorEntity.AnimationStateCompleted callBack)
    {
        mCamera.GoToNextPoint(callBack);
    }
    /// <summary>
    /// OnQueryItem handler: returns the key stored for that item type under the role key.
    /// OnSelectedItem writes that value with SetDress.
    /// </summary>
    protected string QueryScrollItemKeyByType(string itemTypeStr)
    {
        return GameProgressData.Instance.QueryDress("[select_role_key]", itemTypeStr);
    }
    protected void PlayBathSound()
    {
        Common.PlaySoundEffect("P008:001");
    }
    protected void KeysFlyIn()
    {
        mKeyContainer.KeysFly(true);
    }
    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so the index is 1 to 6. For example, 3
    /// loads "lock_03", which matches key_03 from LoadKeys.
    /// </summary>
    protected GameObject LoadLock(GameObject lockParent)
    {
        mLockIndex = UnityEngine.Random.Range(1, 7);
        GameObject go = WJUtils.InstantiatePrefab("Entities/Items/Prefab/lock_0" + mLockIndex, lockParent);
        return go;
    }
    /// <summary>
    /// Builds key_01 to key_06 under KeysParent. Each key follows the KeyPos0i slot of the
    /// container and gets a smooth DragObject whose events go to the drag_ handlers. It needs
    /// mKeyContainer, so it runs in the camera callback of Initialize.
    /// </summary>
    protected void LoadKeys()
    { 
        mKeyContainer.mKeys = new List<P008Key>();
        mKeysParent = GameObject.Find("KeysParent");
        // The loop covers 1 to 6, the same range as LoadLock, so exactly one key name carries the
        // lock's digit.
        for (int i = 1; i < 7; i++)
        {
            GameObject go = WJUtils.InstantiatePrefab("Entities/Items/Prefab/key_0" + i, mKeysParent);
            go.name = "key_0" + i;
            P008Key key = go.AddComponent<P008Key>();
            key.FollowTransform = mKeyContainer.transform.Find("KeyPos0" + i); ;
            mKeyContainer.mKeys.Add(key);
            DragObject drag = go.AddComponent<DragObject>();
            drag.IsSmoothMove = true;
            drag.NoTouchEffect = true;
            drag.OnMoving += drag_OnMoving;
            drag.OnTouchBegin += drag_OnTouchBegin;
            drag.OnTouchEnd += drag_OnTouchEnd;
            drag.OnGoBack += drag_OnGoBack;
            drag.OnMoveBegin += drag_OnMoveBegin;
        }
    }

    private bool drag_OnMoveBegin(DragObject sender)
    {
        return false;
    }

    /// <summary>
    /// A key released before the lock opens starts shaking again, with a 2 s pause and a 10 degree
    /// swing.
    /// </summary>
    private bool drag_OnGoBack(DragObject sender)
    {
        if (mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            SetKeysShakeEnable(sender.gameObject, true, 2f, 10f);
        }
        return false;
    }
    private bool drag_OnTouchEnd(DragObject sender)
    {
        // Records the release point as the key's new StartPos.
        sender.StartPos = sender.transform.localPosition;
        return false;
    }
    /// <summary>
    /// Grabbing a key stops its shake and removes it from the container, which re-flies the
    /// remaining keys. It also sets a 90 degree yaw start rotation and hides the unlock finger tip.
    /// </summary>
    private bool drag_OnTouchBegin(DragObject sender)
    {

        SetKeysShakeEnable(sender.gameObject, false, 2f, 20f);

        mKeyContainer.RemoveKey(sender.GetComponent<P008Key>());
        mKeyContainer.KeysFly(false);
        sender.StartRotation = Quaternion.Euler(Vector3.up * 90f);
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        Common.PlaySoundEffect("P008:015");
        return false;
    }
    /// <summary>
    /// On every drag step, casts a ray from the main camera through the screen point of the key's
    /// ColliderPos child. Any hit collider whose name contains "lock" counts as insertion. The
    /// dragged key is hidden, and a clone placed at the origin of mKeyShakeParent turns -90 degrees
    /// about Z over 1 s before the right-key or wrong-key branch runs.
    /// </summary>
    private bool drag_OnMoving(DragObject sender, Vector2 delta)
    {
        Vector3 V3_ColliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Camera.main.WorldToScreenPoint(V3_ColliderPos));
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name.Contains("lock"))
            {

                P008Key key = sender.GetComponent<P008Key>();
                sender.gameObject.SetActive(false);
                GameObject newKey = key.CloneKey(mKeyShakeParent.gameObject);
                newKey.transform.localPosition = Vector3.zero;
                newKey.transform.DORotate(new Vector3(0, 0f, -90), 1f).OnComplete(() =>
                {
                    // Right key: the lock animator's Lock flag is set and the shake parent turns
                    // 90 degrees about X. The shackle part then rotates, the key is reparented
                    // into the lock, and the lock slides 2 units down over 2 s. After that slide
                    // the drag collider, the keys and the lock position are destroyed.
                    if (newKey.name.Contains(mLockIndex.ToString()))
                    {
                        Common.PlaySoundEffect("P008:009");
                        mLock.GetComponentInChildren<Animator>().SetBool("Lock", true);
                        mKeyShakeParent.transform.DORotate(Vector3.right * 90f, 1f).OnComplete(() =>
                        {
                            Common.PlaySoundEffect("P008:003");
                            mLock01.DOLocalRotate(Vector3.down * 120, 1f);
                            newKey.transform.parent = mLock.transform;
                            newKey.transform.localPosition = Vector3.zero;
                            mLock.transform.DOMove(mLock.transform.position + Vector3.down * 2f, 2).OnComplete(() =>
                            {
                                Destroy(mDragObjectCollider);
                                Destroy(mKeysParent);
                                Destroy(lockPos);
                            });
                            mDoor.SetBool("Start", true);

                            // Marks the unlock stage finished before the camera moves, so
                            // drag_OnGoBack no longer restarts key shakes.
                            mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
                            mTrayContainer[(int)mCurState].mIsFinish = true;
                            Finish();
                            mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f);
                            // The first camera move reveals the door. The horse then walks the
                            // WayOut points, and a second camera move ends in ChangeNextState,
                            // which goes from Unlock to Dust.
                            mCamera.GoToNextPoint(() =>
                            {
                                Common.PlaySoundEffect("P003:005");
                                Common.PlaySoundEffect("P008:005");
                                Vector3[] wayPoint = GameObject.Find("WayOut").GetComponent<WayLine>().GetPoint();
                                mHorse.OldAnimatorEntity.PlayAnimation("aniWalk", 0.1f);
                                mHorse.Move(wayPoint, null);
                                mCamera.GoToNextPoint(ChangeNextState);
                                mDoor.gameObject.SetActive(false);
                            });

                        });
                    }
                    else
                    {
                        // Wrong key: the shake parent wobbles once for 0.5 s. The clone is then
                        // turned outward, slides -10 along local Z over 2 s and is destroyed, and
                        // the remaining keys fly back in.
                        Common.PlaySoundEffect("P008:010");
                        ShakeKey(mKeyShakeParent.gameObject, () =>
                        {
                            newKey.transform.localEulerAngles = new Vector3(0, -90, -90);
                            newKey.transform.DOLocalMoveZ(-10f, 2f).OnComplete(() =>
                            {
                                 Destroy(newKey); 
                            });
                            KeysFlyIn();
                            Common.PlaySoundEffect("P008:002");
                        });
                    }
                });
            }
        }
        return false;
    }

    /////scrollItem  

    protected void OnItemTouchBegin(ScrollItem sender)
    {
        // Touching any scroll item hides the current tray's finger tip.
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
    }
    protected void OnItemTouchEnd(ScrollItem sender)
    {
    }
    /// <summary>
    /// Applies or buys a scroll item depending on its state. Every call that passes the mCanChange
    /// gate closes it for 0.3 s, including calls that land in the empty cases.
    /// </summary>
    protected void OnSelectedItem(ScrollItem sender)
    {

        if (mCanChange == false)
            return;
        switch (sender.CurState)
        {
            //选中----
            case ScrollItem.State.New:
            case ScrollItem.State.Selected:
            case ScrollItem.State.Normal:
                {
                    Common.PlaySoundEffect("P008:017");
                    sender.CurState = ScrollItem.State.Normal;
                    // ResName holds one material path for a carpet, or two comma-separated texture
                    // paths for a wallpaper.
                    DressupTemplate resource = DressupTemplate.Tem(new object[] { sender.Template.key });
                    // Adds the optional voice line only when the random draw is zero and that
                    // sound is not already playing.
                    if (WJUtils.RandomInt(5) == 0 && Common.IsPlaySoundEffect("P008:007") == false)
                    {
                        Common.PlaySoundEffect("P008:007");
                    }
                    if (sender.Template.Type == "Carpet")
                    {
                        // The next button is revealed on the first selection only, with a particle
                        // burst placed 60 units in front of it.
                        if (nextButton.activeSelf == false)
                        {
                            nextButton.SetActive(true);
                            Common.ShowParticles("Particles/communal/fangshe", nextButton).transform.localPosition = new Vector3(0, 0, 60f);
                            nextButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                        }
                        // Renderer.materials hands back an array, and editing it alone does not
                        // change the renderer, so the edited array is assigned back.
                        Material[] materials = mFloorRender.materials;
                        // mFloorMaterial now refers to the chosen carpet material.
                        mFloorMaterial = materials[0] = Resources.Load<Material>(resource.ResName);
                        mFloorRender.materials = materials;
                        GameProgressData.Instance.SetDress("[select_role_key]", "Carpet", sender.Template.key);
                        Common.ShowParticles("Particles/p008/carpet", mFloor.gameObject, true);
                    }
                    else
                    {
                        if (nextButton.activeSelf == false)
                        {
                            nextButton.SetActive(true);
                            Common.ShowParticles("Particles/communal/fangshe", nextButton).transform.localPosition = new Vector3(0, 0, 60f);
                            nextButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                        }
                        string[] strReouce = resource.ResName.Split(',');
                        // The wall needs at least five materials: slot 4 takes the first texture
                        // path and slot 1 the second, the same mapping Initialize uses.
                        mWallRender.materials[4].mainTexture = Resources.Load<Texture>(strReouce[0]);
                        mWallRender.materials[1].mainTexture = Resources.Load<Texture>(strReouce[1]);
                        GameProgressData.Instance.SetDress("[select_role_key]", "WallPaper", sender.Template.key);
                        Common.ShowParticles("Particles/p008/wall", mFloor.gameObject, true);
                    }
                    // Refreshes every list so item states reflect the new selection or purchase.
                    foreach (ScrollLayer one in mScrolllayers)
                    {
                        one.RefreshCurScrollList();
                    }
                    break;
                }
            //领取----
            case ScrollItem.State.GetFree:

                break;
            case ScrollItem.State.Locked: 

                break;
            case ScrollItem.State.LevelLimit: 

                break;
            //消费----
            case ScrollItem.State.Costed:

                // Not enough coins opens the coin dialog and leaves the item unbought.
                if (GameProgressData.Instance.GetCoins() < sender.Template.Costed)
                {
                    CoinTipDialog.ShowDialog(this);
                }

                else
                {
                    GameProgressData.Instance.ChangeCoins(-sender.Template.Costed);
                    GameProgressData.Instance.PurchasedByCoin(sender.Template.key);

                    FlyCoinsMask.SetActive(true);
                    FlyCoins.CreateCoins(PlayerCoins.Instance.coinsIconTF.position, 
                        WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "CoinsFlyPos").transform.position, 
                        0, Vector3.one * 0.5f, PlayerCoins.Instance.gameObject, () =>
                        {
                            FlyCoinsMask.SetActive(false);
                        });
                    sender.CurState = ScrollItem.State.Normal;
                    // Re-enters with the item set to Normal, so the bought item is applied at
                    // once. mCanChange is still true here because it is cleared only after the
                    // switch.
                    OnSelectedItem(sender);
                }
                break;

            default:
                break;
        }
        mCanChange = false;
        // CancelInvoke keeps a single pending reopen, so rapid or nested selections restart the
        // 0.3 s window instead of stacking timers.
        CancelInvoke("ChangeToChange");
        Invoke("ChangeToChange", 0.3f);
    }
    protected void OnDragOutItem(ScrollItem sender)
    {
        OnSelectedItem(sender);
    }
    protected void ChangeToChange()
    {
        mCanChange = true;
    }
    #region leftmove

    /// <summary>
    /// Every ScrollLayer under UI Root, collected in Initialize.
    /// </summary>
    protected ScrollLayer[] mScrolllayers;
    #endregion
    /// <summary>
    /// Destroyed when the opened lock finishes dropping.
    /// </summary>
    protected UnityEngine.GameObject mDragObjectCollider;
    /// <summary>
    /// Set after the horse's return run; it turns the next button into the scene exit.
    /// </summary>
    protected bool mGameFinish = false;
    /// <summary>
    /// Particle systems keyed by child name of ParticleContainer; PlayEffect looks effects up by
    /// those names.
    /// </summary>
    protected Dictionary<string, ParticleSystem> ParticleDic;

    protected override PageNumber GetPageNum()
    {
        return PageNumber.P008;
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Initialize();
    }

    /// <summary>
    /// Finds scene objects by name under "Art" and "UI Root" and loads the lock before the key
    /// container, because the container is placed under a child of lockPos. It then restores the
    /// saved wallpaper, stops and indexes the particles and hooks the scroll layers. Trays are
    /// hooked before the camera callback calls ChangeState, which indexes mTrayContainer.
    /// </summary>
    protected void Initialize()
    {
        GameObject UI_Root = GameObject.Find("UI Root");
        GameObject Art = GameObject.Find("Art");
        mHorse = WJUtils.FindGameObjectByNameInAllChildren(Art, "Horse").AddComponent<P008Horse>();
        mCamera = FindObjectOfType<P008Camera>();
        mDoor = WJUtils.FindGameObjectByNameInAllChildren(Art, "P008_03").GetComponent<Animator>();
        mLock01 = WJUtils.FindGameObjectByNameInAllChildren(Art, "P008_04").transform;
        lockPos = WJUtils.FindGameObjectByNameInAllChildren(Art, "LockPos");
        mLock = LoadLock(lockPos);
        mKeyContainer = WJUtils.InstantiatePrefab("Entities/Items/Prefab/KeyContainer", WJUtils.FindGameObjectByNameInAllChildren(lockPos, "KeyContainerPos")).AddComponent<P008KeysContainer>();
        mKeyShakeParent = WJUtils.FindGameObjectByNameInAllChildren(Art, "KeyShakeParent").transform;
        mFloor = WJUtils.FindGameObjectByNameInAllChildren(Art, "Floor").transform;
        mFloorRender = mFloor.GetComponent<MeshRenderer>();
        // Keeps the floor's first material so the dust step can fade its alpha.
        mFloorMaterial = mFloorRender.materials[0];
        mWallRender = WJUtils.FindGameObjectByNameInAllChildren(Art, "P008_01").GetComponent<MeshRenderer>();
        // When Tem returns null, the wall and door keep their scene textures. Otherwise the second
        // texture also goes onto the door's first material.
        DressupTemplate wall = DressupTemplate.Tem(new object[] { GameProgressData.Instance.QueryDress("[select_role_key]", "WallPaper") });
        if (wall != null)
        {
            string[] strReouce = wall.ResName.Split(',');
            mWallRender.materials[4].mainTexture = Resources.Load<Texture>(strReouce[0]);
            mWallRender.materials[1].mainTexture = Resources.Load<Texture>(strReouce[1]);
            MeshRenderer doorrender = mDoor.GetComponent<MeshRenderer>();
            doorrender.materials[0].mainTexture = Resources.Load<Texture>(strReouce[1]);
        }
        mHeartOrigin = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "Screen_Center").transform;
        //Bubble
        mBubbleRoot = WJUtils.FindGameObjectByNameInAllChildren(Art, "BubbleRoot");
        WaterColliderTF = WJUtils.FindGameObjectByNameInAllChildren(Art, "WaterCollider").transform;
        mDragObjectCollider = WJUtils.FindGameObjectByNameInAllChildren(Art, "DragObjectCollider");
        //屏幕顶部金币图标
        PlayerCoins.CreateCoinsLabel();
        FlyCoinsMask = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "FlyCoinsMask");
        FlyCoinsMask.SetActive(false);

        GameObject effectsContainer = WJUtils.FindGameObjectByName(Art, "ParticleContainer");
        ParticleDic = new Dictionary<string, ParticleSystem>();
        // For duplicate child names only the first child is kept. Each system is stopped so it
        // plays only through PlayEffect.
        for (int i = 0; i < effectsContainer.transform.childCount; i++)
        {
            if (!ParticleDic.ContainsKey(effectsContainer.transform.GetChild(i).name))
            {
                ParticleSystem pS = effectsContainer.transform.GetChild(i).GetComponent<ParticleSystem>();
                pS.Stop();
                ParticleDic.Add(effectsContainer.transform.GetChild(i).name, pS);
            }
        }
        mScrolllayers = UI_Root.GetComponentsInChildren<ScrollLayer>();
        foreach (ScrollLayer one in mScrolllayers)
        {
            one.OnItemTouchBegin += OnItemTouchBegin;
            one.OnItemTouchEnd += OnItemTouchEnd;
            one.OnItemClick += OnSelectedItem;
            one.OnItemDragOut += this.OnDragOutItem;
            one.OnQueryItem += QueryScrollItemKeyByType;
        }

        InitTrayContainerEvent(UI_Root);
        // Once the camera arrives, keys are built and flown in after 0.1 s. The Unlock tray then
        // enters after a 2 s delay.
        MoveCamera(() =>
        {
            LoadKeys();
            Invoke("KeysFlyIn", 0.1f);
            Invoke("PlayBathSound", 0.1f);
            ChangeState(E_P008State.Unlock, 2f);
            mHorse.OldAnimatorEntity.PlayAnimation("Look", 0.1f);

        });
    }
    #region  move
    /// <summary>
    /// Clicking the finished horse shakes it only while it is idle; HorseIdle returns it to idle
    /// and unhooks itself.
    /// </summary>
    private void drag_OnSingleClick(NGUIEventDelegate sender)
    {
        if (mHorse.OldAnimatorEntity.IsPlaying("aniIdle"))
        {
            mHorse.OldAnimatorEntity.PlayAnimation("aniShake", 0.1f);
            mHorse.OldAnimatorEntity.OnAnimationCompleted += HorseIdle;
        }
    }
    /// <summary>
    /// TouchEnd records a lifted finger and AtLessOnce records one full aniHeart cycle. aniHeart_B
    /// plays when both hold, from whichever of drag_OnTouchEnd or PlayOnceEnd comes second.
    /// </summary>
    protected bool TouchEnd = false;
    protected bool AtLessOnce = false;
    private void drag_OnTouchEnd(NGUIEventDelegate sender)
    {
        TouchEnd = true;
        if (mHorse.OldAnimatorEntity.IsPlaying("aniHeart") || mHorse.OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            if (AtLessOnce)
            {
                mHorse.OldAnimatorEntity.PlayAnimation("aniHeart_B", 0.1f);
            }
        }
    }
    /// <summary>
    /// Starts aniHeart_A only from idle with TouchEnd set, which first becomes true when a touch
    /// ends. Clearing both flags means one drag starts the sequence once.
    /// </summary>
    private void drag_OnMoving(NGUIEventDelegate sender)
    {
        if (mHorse.OldAnimatorEntity.IsPlaying("aniIdle") && TouchEnd)
        {
            mHorse.OldAnimatorEntity.PlayAnimation("aniHeart_A", 0.1f, 1, 1f, false);
            mHorse.OldAnimatorEntity.OnAnimationCompleted += GotoHeart;
            TouchEnd = false;
            AtLessOnce = false;
        }
    }
    /// <summary>
    /// Unhooks itself first so it runs once per start, and moves on to aniHeart only if aniHeart_A
    /// is still the playing clip.
    /// </summary>
    void GotoHeart()
    {
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= GotoHeart;
        if (mHorse.OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            mHorse.OldAnimatorEntity.PlayAnimation("aniHeart", 0.1f);
            mHorse.OldAnimatorEntity.OnAnimationCompleted += PlayOnceEnd;
        }
    }
    void PlayOnceEnd()
    {
        AtLessOnce = true;
        if (mHorse.OldAnimatorEntity.IsPlaying("aniHeart") || mHorse.OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            if (TouchEnd)
            {
                mHorse.OldAnimatorEntity.PlayAnimation("aniHeart_B", 0.1f);
            }
        }
    }
    protected void HorseIdle()
    {
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= HorseIdle;
        mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f);
    }
    #endregion
    #region brush
    /// <summary>
    /// Maps the screen offset between a tool and a reference point onto Euler angles. The
    /// horizontal offset is clamped to xPosZone, scaled to 0..1 using the magnitude of xPosZone.x,
    /// and spread over yRotateZone for yaw. The vertical offset drives pitch the same way. Example
    /// with the dust arguments: a brush 50 px left of the reference gives (50+100)/200 = 0.75 and
    /// yaw -45+0.75*90 = 22.5; a brush 30 px above gives 1.0 and pitch 15. Z stays 0.
    /// </summary>
    protected Vector3 FaceToPoint(Vector3 vReferPos, Vector3 vObjectPos, Vector2 xPosZone, Vector2 yPosZone, Vector2 xRotateZone, Vector2 yRotateZone)
    {

        Vector3 facing = Vector3.zero;
        facing.x = vObjectPos.y - vReferPos.y;
        facing.y = vReferPos.x - vObjectPos.x;

        float xPosMove = Mathf.Abs(xPosZone.x);
        float yPosMove = Mathf.Abs(yPosZone.x);

        facing.y = (Mathf.Clamp(facing.y, xPosZone.x, xPosZone.y) + xPosMove) / (xPosMove * 2);
        facing.x = (Mathf.Clamp(facing.x, yPosZone.x, yPosZone.y) + yPosMove) / (yPosMove * 2);

        float yRotateMove = (0 - yRotateZone.x + yRotateZone.y);
        float xRotateMove = (0 - xRotateZone.x + xRotateZone.y);

        facing.y = facing.y * yRotateMove + yRotateZone.x;
        facing.x = facing.x * xRotateMove + xRotateZone.x;

        return facing;
    }
    /// <summary>
    /// Shakes the tool's "Model" child around a zero rest angle. When enabled, the loop waits
    /// intervaltime, swings to -max, +max, -max, +max about Z at 0.1 s each, returns to zero and
    /// repeats forever. The sequence id is the model object, so Kill(sender) here stops it;
    /// disabling kills it and zeroes the rotation.
    /// </summary>
    public void SetBrushShakeEnable(GameObject sender, bool isEnable, float intervaltime = 2, float maxAngles = 20)
    {
        sender = sender.transform.Find("Model").gameObject;

        mFingerOriginRo = new Vector3(0, 0, 0);
        if (isEnable)
        {
            Quaternion curAngles = Quaternion.Euler(new Vector3(sender.transform.localEulerAngles.x, sender.transform.localEulerAngles.y, maxAngles));
            Quaternion origiAngles = Quaternion.Euler(new Vector3(sender.transform.localEulerAngles.x, sender.transform.localEulerAngles.y, -maxAngles));
            float animTime = 0.1f;
            DG.Tweening.DOTween.Kill(sender);
            Sequence seq = DG.Tweening.DOTween.Sequence();
            seq.AppendInterval(intervaltime).Append(sender.transform.DOLocalRotateQuaternion(origiAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(curAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(origiAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(curAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(Quaternion.Euler(mFingerOriginRo), animTime)).SetEase(Ease.InOutSine);
            seq.SetLoops(-1);
            seq.SetId(sender);
        }
        else
        {
            DG.Tweening.DOTween.Kill(sender);
            sender.transform.localEulerAngles = mFingerOriginRo;
        }
    }
    /// <summary>
    /// Same swing loop as SetBrushShakeEnable, but applied to the object itself, with the rest
    /// angle read from its current local rotation at call time.
    /// </summary>
    public void SetKeysShakeEnable(GameObject sender, bool isEnable, float intervaltime = 2, float maxAngles = 20)
    {

        mFingerOriginRo = sender.transform.localEulerAngles;
        if (isEnable)
        {
            Quaternion curAngles = Quaternion.Euler(new Vector3(sender.transform.localEulerAngles.x, sender.transform.localEulerAngles.y, maxAngles));
            Quaternion origiAngles = Quaternion.Euler(new Vector3(sender.transform.localEulerAngles.x, sender.transform.localEulerAngles.y, -maxAngles));
            float animTime = 0.1f;
            DG.Tweening.DOTween.Kill(sender);
            Sequence seq = DG.Tweening.DOTween.Sequence();
            seq.AppendInterval(intervaltime).Append(sender.transform.DOLocalRotateQuaternion(origiAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(curAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(origiAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(curAngles, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(Quaternion.Euler(mFingerOriginRo), animTime)).SetEase(Ease.InOutSine);
            seq.SetLoops(-1);
            seq.SetId(sender);
        }
        else
        {
            DG.Tweening.DOTween.Kill(sender);
            sender.transform.localEulerAngles = mFingerOriginRo;
        }
    }
    /// <summary>
    /// One-shot wobble: four 0.1 s swings of ±20 degrees about X and a return to zero, 0.5 s in
    /// all, then the callback if one is given.
    /// </summary>
    public void ShakeKey(GameObject sender, ED_Void callBack)
    {

        Quaternion left = Quaternion.Euler(new Vector3(20f, 0f, 0f));
        Quaternion right = Quaternion.Euler(new Vector3(-20f, 0f, 0f));
        float animTime = 0.1f;
        DG.Tweening.DOTween.Kill(sender);
        Sequence seq = DG.Tweening.DOTween.Sequence();
        seq.AppendInterval(0).Append(sender.transform.DOLocalRotateQuaternion(right, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(left, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(right, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(left, animTime)).SetEase(Ease.InOutSine).Append(sender.transform.DOLocalRotateQuaternion(Quaternion.Euler(Vector3.zero), animTime)).SetEase(Ease.InOutSine).OnComplete(() =>
        {
            if (callBack != null)
            {
                callBack();
            }
        });
        seq.SetLoops(1);
        seq.SetId(sender);
    }
    #endregion
    #region lock
    /// <summary>
    /// effectName must be a ParticleContainer child name, since the dictionary indexer throws
    /// otherwise. DOKill(true) completes any earlier move first; the system then plays, moves to
    /// pos over 0.2 s and stops.
    /// </summary>
    protected void PlayEffect(string effectName, Vector3 pos)
    {
        ParticleDic[effectName].transform.DOKill(true);
        ParticleDic[effectName].Play();
        ParticleDic[effectName].transform.DOMove(pos, 0.2f).OnComplete(() =>
        {
            ParticleDic[effectName].Stop();
        });
    }
    protected void OnPlayHappyCompleted()
    {
        mHorse.OldAnimatorEntity.OnAnimationCompleted -= OnPlayHappyCompleted;
        mHorse.OldAnimatorEntity.PlayAnimation("aniIdle", 0.1f);
    }
    /// <summary>
    /// Places the finish particle prefab at the centre of UI Root at unit scale, with a
    /// ParticleSystemDestroyer attached.
    /// </summary>
    protected void PlayFinishEffect()
    {
        Common.PlaySoundEffect("Particles:eat");
        GameObject OverEffect = WJUtils.InstantiatePrefab("Particles/P008/over");
        OverEffect.transform.parent = GameObject.Find("UI Root").transform;
        OverEffect.transform.localPosition = Vector3.zero;
        OverEffect.transform.localScale = Vector3.one;
        OverEffect.AddComponent<ParticleSystemDestroyer>();
    }
    /// <summary>
    /// Invoked 0.5 s after the bubble start sound, so that sound repeats at most twice a second.
    /// </summary>
    protected void SetPlayedSound()
    {
        hasPlayedSound = false;
    }
    #endregion
    /// <summary>
    /// Every stage completion goes through here: hearts fly from the screen centre and the finish
    /// effect plays.
    /// </summary>
    protected void Finish()
    {
        FlyHeart.CreateHeart(mHeartOrigin.position, 0.17f, (barValue) =>
        {
            if (barValue >= 1f && nextButton.activeSelf == false)
            {
            }
        });
        PlayFinishEffect();
    }
    /// <summary>
    /// Enum arithmetic steps one stage, for example Dust (1) to Bubble (2). From WallPaper (5) the
    /// next value is Count, so the tray only moves out and mCurState stays WallPaper.
    /// </summary>
    protected void ChangeNextState()
    {
        E_P008State nextState = mCurState + 1;
        if (nextState < E_P008State.Count)
        {
            ChangeState(nextState, 0f);
        }
        else
        {
            mTrayContainer[(int)mCurState].MoveOut(() =>
            {

            });
        }
    }
    /// <summary>
    /// With an active stage, the old tray moves out after the delay. Only in its callback does the
    /// new tray move in and mCurState change, so handlers see the old state during the transition.
    /// From None, the new tray enters after the delay and the state is set at once.
    /// </summary>
    protected void ChangeState(E_P008State state, float delay = 0)
    {
        if (mCurState != E_P008State.None)
        {

            mTrayContainer[(int)mCurState].MoveOut(() =>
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
    /// <summary>
    /// Tray objects are found by the names TrayContainer_0 to TrayContainer_5, so scene naming must
    /// follow the enum order.
    /// </summary>
    protected void InitTrayContainerEvent(GameObject UI_Root)
    {
        mTrayContainer = new List<P008TrayContainer>();
        for (int i = 0; i < (int)E_P008State.Count; i++)
        {
            GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(UI_Root, "TrayContainer_" + i);
            P008TrayContainer container = obj.GetComponent<P008TrayContainer>();
            mTrayContainer.Add(container);
        }
        //unlock 
        mTrayContainer[(int)E_P008State.Unlock].OnTouchBegin += OnUnlockTouchBegin;
        mTrayContainer[(int)E_P008State.Unlock].OnTouchEnd += OnUnlockTouchEnd;
        mTrayContainer[(int)E_P008State.Unlock].OnMoving += OnUnlockMoving;
        mTrayContainer[(int)E_P008State.Unlock].OnGoBack += OnUnlockGoback;
        //dust
        mTrayContainer[(int)E_P008State.Dust].OnTouchBegin += OnDustTouchBegin;
        mTrayContainer[(int)E_P008State.Dust].OnTouchEnd += OnDustTouchEnd;
        mTrayContainer[(int)E_P008State.Dust].OnMoving += OnDustMoving;
        mTrayContainer[(int)E_P008State.Dust].OnGoBack += OnDustGoback;
        //foam
        mTrayContainer[(int)E_P008State.Bubble].OnTouchBegin += OnBubbleTouchBegin;
        mTrayContainer[(int)E_P008State.Bubble].OnTouchEnd += OnBubbleTouchEnd;
        mTrayContainer[(int)E_P008State.Bubble].OnMoving += OnBubbleMoving;
        mTrayContainer[(int)E_P008State.Bubble].OnGoBack += OnBubbleGoback;
        //water
        mTrayContainer[(int)E_P008State.Water].OnTouchBegin += OnWaterTouchBegin;
        mTrayContainer[(int)E_P008State.Water].OnTouchEnd += OnWaterTouchEnd;
        mTrayContainer[(int)E_P008State.Water].OnMoving += OnWaterMoving;
        mTrayContainer[(int)E_P008State.Water].OnGoBack += OnWaterGoback;
        //carpet
        mTrayContainer[(int)E_P008State.Carpet].OnTouchBegin += OnLitterTouchBegin;
        mTrayContainer[(int)E_P008State.Carpet].OnTouchEnd += OnLitterTouchEnd;
        mTrayContainer[(int)E_P008State.Carpet].OnMoving += OnLitterMoving;
        mTrayContainer[(int)E_P008State.Carpet].OnGoBack += OnLitterGoback;
        //wallpaper
        mTrayContainer[(int)E_P008State.WallPaper].OnTouchBegin += OnColourTouchBegin;
        mTrayContainer[(int)E_P008State.WallPaper].OnTouchEnd += OnColourTouchEnd;
        mTrayContainer[(int)E_P008State.WallPaper].OnMoving += OnColourMoving;
        mTrayContainer[(int)E_P008State.WallPaper].OnGoBack += OnColourGoback;
    }
    /// <summary>
    /// Carpet and wallpaper add an entry sound; every stage shows its tray's finger tip.
    /// </summary>
    protected void OnStateEnter()
    {
        switch (mCurState)
        {
            case E_P008State.Unlock:
                break;
            case E_P008State.Carpet:
                Common.PlaySoundEffect("P008:016");
                break;
            case E_P008State.WallPaper:
                Common.PlaySoundEffect("P008:016");
                break;
        }
        mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
    }

    private bool OnUnlockGoback(DragObject sender)
    {
        return false;
    }
    private bool OnUnlockMoving(DragObject sender, Vector2 delta)
    {
        return false;
    }
    private bool OnUnlockTouchEnd(DragObject sender)
    {
        return false;
    }
    private bool OnUnlockTouchBegin(DragObject sender)
    {
        return false;
    }

    protected ParticleSystem mDustParticle;

    /// <summary>
    /// Scheduled 1 s after a dust burst starts.
    /// </summary>
    protected void StopDustEffect()
    {
        if (mDustParticle != null)
        {
            mDustParticle.Stop();
        }
    }
    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        // Delays the lock check by 1 s after loading.
        Invoke("delaySceneLockPanel", 1);
    }
    protected void delaySceneLockPanel()
    {
        // The lock panel appears only when the house pack is neither purchased nor unlocked for
        // free.
        bool al = Common.IsCleanHousePurchased()|| GetFreePanel.IsUnlock("P008");
        if (!al)
        {  
            SceneLockPanel.Popup("P008", Store.StoreType.CleanHouse).eventCallBack += () =>
            {
                Common.ShowParticles("Particles/communal/game_get02", Camera.main.gameObject);
            };
        }

    }
    /// <summary>
    /// Once dust is cleared, releasing the brush drops its focus and disables its collider, and the
    /// stage advances 0.5 s later. Otherwise the hint and the brush shake return.
    /// </summary>
    protected bool OnDustGoback(DragObject sender)
    {
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            SetBrushShakeEnable(sender.gameObject, true, 2, 20f);
        }
        return false;
    }
    /// <summary>
    /// Tilts the brush toward Floorpos2 with FaceToPoint, then casts through the brush's
    /// ColliderPos. Each Floor hit in a move event removes 0.005 alpha from the floor material;
    /// from 1.0, about 181 hits take it below 0.1. At that point the alpha snaps to 0 and the stage
    /// finishes once.
    /// </summary>
    protected bool OnDustMoving(DragObject sender, Vector2 delta)
    {
        Vector3 V3_BrushPos_Cam = sender.transform.position;
        V3_BrushPos_Cam = UICamera.mainCamera.WorldToScreenPoint(V3_BrushPos_Cam);
        Vector3 V3_EquipmentPos_Cam = UnityEngine.Camera.main.WorldToScreenPoint(mFloor.Find("Floorpos2").position);
        //第一个参数为参考中心点位置 第二个参数为朝向对象位置 第三个参数维度为你刷子朝向位置的横向最大左右位置，第四个参数为刷子朝向位置的纵向最大上下位置，分别获取该向量位置，决定旋转角度 ，
        Vector3 V3_FacingPosVal = FaceToPoint(V3_EquipmentPos_Cam, V3_BrushPos_Cam, new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 15), new Vector2(-45, 45));
        sender.transform.eulerAngles = V3_FacingPosVal;

        Vector3 V3_ColliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        // The ColliderPos screen point comes from the UI camera, but the ray is cast from the main
        // camera.
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(V3_ColliderPos));//通过摄像机位置向点击位置发出射线  
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name == "Floor")
            {

                if (Common.IsPlaySoundEffect("P008:012") == false)
                {
                    Common.PlaySoundEffect("P008:012");
                }
                if (mTrayContainer[(int)mCurState].mIsFinish == false)
                {
                    mDustParticle = WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "dust");
                    if (mDustParticle.isPlaying == false)
                    {
                        mDustParticle.Play();
                        // Keeps a single pending stop, so one dust burst lasts about 1 s from its
                        // start.
                        CancelInvoke("StopDustEffect");
                        Invoke("StopDustEffect", 1f);
                    }
                    Common.PlaySoundEffect("Particles:dust");
                }
                float aValue = mFloorMaterial.color.a - 0.005f;
                aValue = Mathf.Clamp(aValue, 0f, 1f);
                mFloorMaterial.color = new Color(mFloorMaterial.color.r, mFloorMaterial.color.g, mFloorMaterial.color.b, aValue);
            }
        }
        if (mFloorMaterial.color.a < 0.1f && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mFloorMaterial.color = new Color(mFloorMaterial.color.r, mFloorMaterial.color.g, mFloorMaterial.color.b, 0);
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }
        return false;
    }
    protected bool OnDustTouchEnd(DragObject sender)
    {
         // Releasing the brush stops the dust particles at once.
         WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "dust").Stop(); 
        return false;
    }
    protected bool OnDustTouchBegin(DragObject sender)
    {

        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2, 20f);
        return false;
    }

    /// <summary>
    /// Same release rule as OnDustGoback, applied to the bubble tool.
    /// </summary>
    protected bool OnBubbleGoback(DragObject sender)
    {
        if (mTrayContainer[(int)mCurState].mIsFinish)
        {
            sender.RemoveEventFocus();
            sender.GetComponent<Collider>().enabled = false;
            Invoke("ChangeNextState", 0.5f);
        }
        else
        {
            mTrayContainer[(int)mCurState].SetFingerTipEnable(true, 3f);
            SetBrushShakeEnable(sender.gameObject, true, 2, 20f);
        }
        return false;
    }
    protected bool hasPlayedSound = false;
    /// <summary>
    /// Tilts the tool like the dust brush, but casts only one ray, and only a first hit on Floor
    /// counts. Each hit spawns a bubble under mBubbleRoot with a random whole-degree rotation of 0
    /// to 89 on each axis. The bubble grows to a random scale between BubbleMinScale and
    /// BubbleMaxScale over 0.3 s, and that end scale is added to BubbleCount.
    /// </summary>
    protected bool OnBubbleMoving(DragObject sender, Vector2 delta)
    {
        Vector3 V3_BrushPos_Cam = sender.transform.position;
        V3_BrushPos_Cam = UICamera.mainCamera.WorldToScreenPoint(V3_BrushPos_Cam);
        Vector3 V3_EquipmentPos_Cam = UnityEngine.Camera.main.WorldToScreenPoint(mFloor.Find("Floorpos2").position);
        //第一个参数为参考中心点位置 第二个参数为朝向对象位置 第三个参数维度为你刷子朝向位置的横向最大左右位置，第四个参数为刷子朝向位置的纵向最大上下位置，分别获取该向量位置，决定旋转角度 ，
        Vector3 V3_FacingPosVal = FaceToPoint(V3_EquipmentPos_Cam, V3_BrushPos_Cam, new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 15), new Vector2(-45, 45));
        sender.transform.eulerAngles = V3_FacingPosVal;

        Vector3 V3_ColliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(V3_ColliderPos));//通过摄像机位置向点击位置发出射线  
        bool isHit = false;
        Vector3 hitPoint = Vector3.zero;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit) && hit.collider.name == "Floor") // 如果碰上
        {
            isHit = true;
            hitPoint = hit.point;
        }
        if (isHit )
        {
            if (hasPlayedSound==false)
            {
                hasPlayedSound = true;
                Invoke("SetPlayedSound", 0.5f);
                Common.PlaySoundEffect("P003:007");
            }

            PlayEffect("bubble_01", sender.transform.position);
            Common.PlaySoundEffect("P008:013");
            GameObject bubble = WJUtils.InstantiatePrefab("Particles/p008/bubble_02", mBubbleRoot.gameObject);
            // The name "bubble" is what OnWaterMoving's raycast looks for.
            bubble.name = "bubble";
            bubble.transform.position = hitPoint;
            bubble.transform.localScale = Vector3.one;
            bubble.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0, 90), UnityEngine.Random.Range(0, 90), UnityEngine.Random.Range(0, 90));
            Vector3 endScale = Vector3.one * UnityEngine.Random.Range(BubbleMinScale, BubbleMaxScale);
            bubble.transform.DOScale(endScale, 0.3f);
            bubble.AddComponent<P003Bubble>();
            BubbleCount += endScale.y;
            if (mLastColliderPos != Vector3.zero)
            {
                Vector3 rtPos = new Vector3((hitPoint.x + mLastColliderPos.x), (hitPoint.y + mLastColliderPos.y), (hitPoint.z + mLastColliderPos.z));
                GameObject bubbleRt = WJUtils.InstantiatePrefab("Particles/p008/bubble_02", mBubbleRoot.gameObject);
                bubbleRt.name = "bubble";
                bubbleRt.transform.position = rtPos;
                bubbleRt.transform.localScale = Vector3.one;
                bubbleRt.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(0, 90), UnityEngine.Random.Range(0, 90), UnityEngine.Random.Range(0, 90));
                Vector3 rtEndScale = Vector3.one * UnityEngine.Random.Range(BubbleMinScale, BubbleMaxScale);
                bubbleRt.transform.DOScale(rtEndScale, 0.3f);
                bubbleRt.AddComponent<P003Bubble>();
                BubbleCount += rtEndScale.y;
                mLastColliderPos = hitPoint;
            }
        }

        // The mIsFinish check makes Finish run once even though bubbles keep spawning.
        if (BubbleCount >= BubbleMaxNum && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }

        return false;
    }

    protected bool OnBubbleTouchEnd(DragObject sender)
    {
        return false;
    }
    protected bool OnBubbleTouchBegin(DragObject sender)
    {
        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2, 20f);
        return false;
    }

    /// <summary>
    /// Repeats the empty-root test from OnWaterMoving, so clearing detected on release also
    /// finishes. Unlike the dust and bubble steps, no shake is restarted here.
    /// </summary>
    protected bool OnWaterGoback(DragObject sender)
    {
        if (mBubbleRoot.transform.childCount == 0 && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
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
    /// <summary>
    /// Tilts the sprinkler toward the floor centre with pitch limited to 0..10. The first hit named
    /// "bubble" moves WaterColliderTF there. This method destroys no bubbles; it only positions
    /// that collider and finishes when mBubbleRoot has no children.
    /// </summary>
    protected bool OnWaterMoving(DragObject sender, Vector2 delta)
    {
        Vector3 V3_BrushPos_Cam = sender.transform.position;
        V3_BrushPos_Cam = UICamera.mainCamera.WorldToScreenPoint(V3_BrushPos_Cam);
        Vector3 V3_EquipmentPos_Cam = UnityEngine.Camera.main.WorldToScreenPoint(mFloor.position);
        //第一个参数为参考中心点位置 第二个参数为朝向对象位置 第三个参数维度为你刷子朝向位置的横向最大左右位置，第四个参数为刷子朝向位置的纵向最大上下位置，分别获取该向量位置，决定旋转角度 ，
        Vector3 V3_FacingPosVal = FaceToPoint(V3_EquipmentPos_Cam, V3_BrushPos_Cam, new Vector2(-100, 100), new Vector2(-30, 30), new Vector2(0, 10), new Vector2(-45, 45));
        sender.transform.eulerAngles = V3_FacingPosVal;
        Vector3 V3_ColliderPos = WJUtils.FindGameObjectByNameInAllChildren(sender.gameObject, "ColliderPos").transform.position;
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UICamera.mainCamera.WorldToScreenPoint(V3_ColliderPos));
        Vector3 hitPoint = Vector3.zero;
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.name == "bubble")
            {
                WaterColliderTF.position = hits[i].point;
                break;
            }
        }
        if (mBubbleRoot.transform.childCount == 0 && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
        }
        return false;
    }
    protected bool OnWaterTouchEnd(DragObject sender)
    {
        WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "water").Stop();
        // Sprinkler value 1 on release and 2 on touch switch the nozzle animation; the water
        // particles and loop sound follow the same pairing.
        WJUtils.FindComponent<Animator>(sender.gameObject, "sprinkler_02").SetInteger("Sprinkler", 1);
        Common.StopSoundEffect("Particles:water");
        return false;
    }
    protected bool OnWaterTouchBegin(DragObject sender)
    {

        mTrayContainer[(int)mCurState].SetFingerTipEnable(false, 5f);
        SetBrushShakeEnable(sender.gameObject, false, 2, 20f);
        WJUtils.FindComponent<ParticleSystem>(sender.gameObject, "water").Play();
        WJUtils.FindComponent<Animator>(sender.gameObject, "sprinkler_02").SetInteger("Sprinkler", 2);
        Common.PlaySoundEffect("Particles:water");
        return false;
    }
    /// <summary>
    /// The carpet and wallpaper trays do nothing on drag; those stages advance through item
    /// selection and the next button.
    /// </summary>
    protected bool OnLitterGoback(DragObject sender)
    {
        return false;
    }
    protected bool OnLitterMoving(DragObject sender, Vector2 delta)
    {
        return false;

    }
    protected bool OnLitterTouchEnd(DragObject sender)
    {
        return false;
    }
    protected bool OnLitterTouchBegin(DragObject sender)
    {
        return false;
    }
    protected bool OnColourGoback(DragObject sender)
    {
        return false;
    }
    protected bool OnColourMoving(DragObject sender, Vector2 delta)
    {
        return false;
    }
    protected bool OnColourTouchEnd(DragObject sender)
    {
        return false;
    }
    protected bool OnColourTouchBegin(DragObject sender)
    {
        return false;
    }
    /// <summary>
    /// Handles three cases. After mGameFinish, it leaves for P006 through LoadingScene. During
    /// Carpet, it finishes the stage and moves to WallPaper. During an unfinished WallPaper, it
    /// finishes, sends the tray out and runs the horse back along the reversed WayIn points.
    /// </summary>
    protected override void OnClickNextBtn()
    {
        if (mGameFinish)
        {
            GotoScene(PageNumber.P006.ToString(), "LoadingScene");
            OnExit();
        }
        else if (mCurState == E_P008State.Carpet)
        {
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
            nextButton.SetActive(false);
            ChangeNextState();
            mCamera.GoToNextPoint(null);
        }
        else if (mCurState == E_P008State.WallPaper && mTrayContainer[(int)mCurState].mIsFinish == false)
        {
            if (Common.IsPlaySoundEffect("P008:007"))
            {
                Common.StopSoundEffect("P008:007");
            }
            Common.PlaySoundEffect("P008:008");
            mTrayContainer[(int)mCurState].mIsFinish = true;
            Finish();
            nextButton.SetActive(false);
            ChangeNextState();
            mCamera.GoToNextPoint(null);
            Vector3[] wayPoint = GameObject.Find("WayIn").GetComponent<WayLine>().GetPoint();
            // Reversing the WayIn points makes the horse run from that path's end back to its
            // start.
            wayPoint = wayPoint.Reverse().ToArray();
            mHorse.OldAnimatorEntity.PlayAnimation("aniRun", 0.1f);
            // Speed 4 is set before Move so the whole return run uses it.
            mHorse.mSpeed = 4;
            mHorse.Move(wayPoint, () =>
            {
                Common.PlaySoundEffect("P005:003");
                // On arrival the next button is moved to x = -57 and shown again; mGameFinish
                // makes the next click leave the scene.
                nextButton.transform.localPosition = new Vector3(-57, nextButton.transform.localPosition.y, nextButton.transform.localPosition.z);
                this.ShowNextButton();
                nextButton.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                mHorse.OldAnimatorEntity.PlayAnimation("aniHappy", 0.1f);
                mHorse.OldAnimatorEntity.OnAnimationCompleted += OnPlayHappyCompleted;
                mGameFinish = true;
                // Gives the horse a collider for the touch handlers added next, which drive the
                // shake and heart animations.
                BoxCollider colider = mHorse.gameObject.AddComponent<BoxCollider>();
                colider.size = new Vector3(1.5f, 2.5f, 3f);
                colider.center = new Vector3(0f, 1.5f, 0.5f);
                NGUIEventDelegate drag = mHorse.gameObject.AddComponent<NGUIEventDelegate>();
                drag.OnMoving += drag_OnMoving;
                drag.OnTouchEnd += drag_OnTouchEnd;
                drag.OnSingleClick += drag_OnSingleClick;
            });
        }
    }
    protected override void OnExit()
    {
        base.OnExit();
    }
    /// <summary>
    /// After the base start, adds the right-top menu button.
    /// </summary>
    protected override void SuperStart()
    {
        base.SuperStart();
        //右边菜单对象
        AutoInitRightTopButton();
    }
    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }
}
