/*
 * Makes the horse touchable. Two trigger box colliders and a DragObject receive touches. A drag
 * that began above 2.1 units over the horse's position plays the heart sequence aniHeart_A, then
 * aniHeart, then aniHeart_B, and any lower drag turns the horse about Y. TouchEnd and AtLessOnce
 * tie the animation completion callbacks to the finger release: aniHeart_B starts on release only
 * if aniHeart has finished once, or when aniHeart finishes after the release. A
 * RandomIdleController swaps idle animations every 10, 12 or 14 s.
 */
using UnityEngine;
using DG.Tweening;

public class P002Horse : HorseRole
{
    /// <summary>
    /// mRoleAngle is the yaw the rotation tweens aim for, and mOrginAngle is the starting yaw that
    /// ResetLookAt restores.
    /// </summary>
    protected float mRoleAngle;
    protected float mOrginAngle;
    protected AnimatorEntity mAnimatorEntity;
    /// <summary>
    /// The world point hit when the touch began; it keeps its old value if the ray misses this
    /// object.
    /// </summary>
    protected Vector3 toucPos;
    protected bool AtLessOnce = false;
    protected bool touchOrRatate = false;
    protected bool TouchEnd = false;

    public RandomIdleController mRandomIdleController;


    protected string[] RandomIdleArr = new string[] { "aniIdle01", "aniSide" };


    public AnimatorEntity OldAnimatorEntity
    {
        get
        {
            return mAnimatorEntity;
        }
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
        mAnimatorEntity = this.gameObject.AddComponent<AnimatorEntity>();
        mRandomIdleController = this.gameObject.AddComponent<RandomIdleController>();
        mRandomIdleController.OnTrigger = RandomIdle;
        // Random.Range with ints excludes its upper bound, so the interval is 5, 6 or 7 times 2:
        // 10, 12 or 14.
        mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
        mRandomIdleController.isEnable = true;
    }

    protected override void SuperStart()
    {
        base.SuperStart();

        InitTouchEvent();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    private void InitTouchEvent()
    {
        BoxCollider NeckBoxCollider = this.gameObject.AddComponent<BoxCollider>();
        NeckBoxCollider.size = new Vector3(1.5f, 2.1f, 2.5f);
        NeckBoxCollider.center = new Vector3(0, 1.1f, 0.15f);
        NeckBoxCollider.isTrigger = true;

        BoxCollider HeadBoxCollider = this.gameObject.AddComponent<BoxCollider>();
        HeadBoxCollider.size = new Vector3(1.2f, 1f, 1.5f);
        HeadBoxCollider.center = new Vector3(0, 2.7f, 1.32f);
        HeadBoxCollider.isTrigger = true;

        DragObject dragObj = this.gameObject.AddComponent<DragObject>();
        dragObj.NoTouchEffect = true;
        // With dragging disabled, move events only rotate the horse or trigger the heart and never
        // move it.
        dragObj.CanDragMove = false;
        dragObj.OnTouchBegin += OnTouchSelfBegin;
        dragObj.OnTouchEnd += OnTouchSelfEnd;
        dragObj.OnMoving += OnMoveSelf;
        dragObj.OnClick += OnClickSelf;

        mRoleAngle = transform.localRotation.eulerAngles.y;
        mOrginAngle = mRoleAngle;
    }

    private bool OnClickSelf(DragObject sender)
    {
        return false;
    }

    private bool OnTouchSelfBegin(DragObject sender)
    {
        Ray ray = Camera.main.ScreenPointToRay(UICamera.currentTouch.pos);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        for (int i = 0; i < hits.Length; i++)
        {
            // RaycastAll also returns other objects, so only hits on this transform count, and the
            // last match wins.
            if (hits[i].transform.Equals(sender.transform))
            {
                toucPos = hits[i].point;
            }
        }
        return false;
    }

    private bool OnMoveSelf(DragObject sender, Vector2 delta)
    {
        if (toucPos.y > transform.position.y + 2.1f)//判断手指是否有按下头部位置
        {
            touchOrRatate = true;
            // The heart sequence starts only from "aniIdle" and after a release. Clearing TouchEnd
            // keeps one drag from starting it twice.
            if(OldAnimatorEntity.IsPlaying("aniIdle") && TouchEnd)
            {
                OldAnimatorEntity.PlayAnimation("aniHeart_A", 0.1f, 1, 1f, false, 0);
                OldAnimatorEntity.OnAnimationCompleted += GotoHeart;
                TouchEnd = false;
                AtLessOnce = false;
            }
        }
        else
        {
            touchOrRatate = false;
            // Example: a delta of 100 is clamped to 60 and lowers the yaw by 15 degrees. DOKill
            // stops the previous rotation so two tweens do not compete.
            delta.x = Mathf.Clamp(delta.x, -60, 60);
            mRoleAngle -= delta.x / 4;
            transform.DOKill();
            transform.DOLocalRotateQuaternion(Quaternion.Euler(0, mRoleAngle, 0), 0.15f);
        }

        return false;
    }

    private bool OnTouchSelfEnd(DragObject sender)
    {
        TouchEnd = true;
        if (OldAnimatorEntity.IsPlaying("aniHeart") || OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            // Releasing early leaves aniHeart playing; PlayOnceEnd then switches to aniHeart_B
            // when that loop completes.
            if (AtLessOnce)
            {
                OldAnimatorEntity.PlayAnimation("aniHeart_B", 0.1f, 1, 1f, true, 0);
                mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
                mRandomIdleController.isEnable = true;
            }
        }
        return true;
    }

    public void ResetLookAt()
    {
        mRoleAngle = mOrginAngle;
        transform.DOKill();
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, mRoleAngle, 0), 0.15f);
    }


    protected void RandomIdle()
    {
        if (OldAnimatorEntity.IsPlaying("aniIdle"))
        {
            OldAnimatorEntity.PlayAnimation(RandomIdleArr[Random.Range(0, RandomIdleArr.Length)], 0.1f, 1, 1f, true, 0);
        }
        // The next random idle is scheduled even when the horse was not idle this time.
        mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
        mRandomIdleController.isEnable = true;
    }

    private void GotoHeart()
    {
        OldAnimatorEntity.OnAnimationCompleted -= GotoHeart;
        // The sequence continues only if aniHeart_A is still playing and was not replaced by
        // another animation.
        if (OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            OldAnimatorEntity.PlayAnimation("aniHeart", 0.1f, 1, 1f, true, 0);
            OldAnimatorEntity.OnAnimationCompleted += PlayOnceEnd;
        }
    }

    private void PlayOnceEnd()
    {
        OldAnimatorEntity.OnAnimationCompleted -= PlayOnceEnd;
        AtLessOnce = true;
        if (OldAnimatorEntity.IsPlaying("aniHeart") || OldAnimatorEntity.IsPlaying("aniHeart_A"))
        {
            if (TouchEnd)
            {
                OldAnimatorEntity.PlayAnimation("aniHeart_B", 0.1f, 1, 1f, true, 0);
                mRandomIdleController.intervalTime = Random.Range(5, 8) * 2;
                mRandomIdleController.isEnable = true;
            }
        }
    }
}
