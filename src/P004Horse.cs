/*
 * Sets up the horse character on top of HorseRole. BonesRoot is pointed at the "Bip001" child
 * before the base setup runs, then an AnimatorEntity is added along with a box collider and a
 * DragObject with dragging turned off. Clicks and moves on that DragObject are passed on to the
 * public OnClick and OnMoving delegates, which the scene assigns. When a delegate is unset, its
 * handler returns false.
 */
using UnityEngine;
using DG.Tweening;

public class P004Horse : HorseRole
{
    protected float mRoleAngle;
    protected float mOrginAngle;
    protected AnimatorEntity mAnimatorEntity;

    public AnimatorEntity OldAnimatorEntity
    {
        get
        {
            return mAnimatorEntity;
        }
    }

    public DragObject.EventClick OnClick;
    public DragObject.EventMoving OnMoving;

    protected override void SuperAwake()
    {
        BonesRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip001");
        base.SuperAwake();
        InitiaLize();
    }

    protected override void SuperStart()
    {
        base.SuperStart();
    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected void InitiaLize()
    {
        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        InitTouchEvent();
    }

    protected void InitTouchEvent()
    {
        // A 3-unit cube raised 1.6 units gives the DragObject its touch area.
        var boxColl=gameObject.AddComponent<BoxCollider>();
        boxColl.center = new Vector3(-0.5f, 1.6f, 0.5f);
        boxColl.size = new Vector3(3, 3, 3);


        DragObject subDO = gameObject.AddComponent<DragObject>();
        subDO.CanDragMove = false;
        subDO.NoTouchEffect = true;
        subDO.OnClick += OnClickSelf;
        subDO.OnMoving += OnMoveSelf;
    }


    bool OnClickSelf(DragObject sender)
    {

        if (OnClick != null)
        {
            return OnClick(sender);
        }
        return false;
    }

    bool OnTouchSelfBegin(DragObject sender)
    {
        return false;
    }

    bool OnTouchSelfEnd(DragObject sender)
    {
        return true;
    }

    bool OnMoveSelf(DragObject sender, Vector2 delta)
    {
        if (OnMoving != null)
        {
            return OnMoving(sender, delta);
        }
        return false;
    }

    bool OnMoveSelfEnd(DragObject sender)
    {
        return false;
    }

    /// <summary>
    /// 重置马的朝向为初始角度
    /// </summary>
    public void ResetLookAt()
    {
        // Sets the angle back to mOrginAngle and turns to that Y angle over 0.15 s. DOKill first
        // stops any running rotation tween on the transform.
        mRoleAngle = mOrginAngle;
        transform.DOKill();
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, mRoleAngle, 0), 0.15f);
    }
}
