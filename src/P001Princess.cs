/*
 * Princess role that sets "Bip001" as the bone root before the base awake and adds an
 * AnimatorEntity. On start it adds a trigger collider and a DragObject with drag movement turned
 * off, so horizontal drags spin the model around its Y axis instead. ResetLookAt tweens it back to
 * the yaw recorded at start.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class P001Princess : PrincessRole
{
	protected bool mIsMoved;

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

	protected override void SuperAwake()
	{
		BonesRoot = WJUtils.FindGameObjectByNameInAllChildren(base.gameObject, "Bip001");
		base.SuperAwake();
		mAnimatorEntity = base.gameObject.AddComponent<AnimatorEntity>();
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

	protected void InitTouchEvent()
	{
		BoxCollider boxCollider = base.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(1f, 2.3f, 1f);
		boxCollider.center = new Vector3(0f, 1.2f, 0f);
		boxCollider.isTrigger = true;
		DragObject dragObject = base.gameObject.AddComponent<DragObject>();
		dragObject.NoTouchEffect = true;
		dragObject.CanDragMove = false;
		dragObject.TouchEffectScaleBy = Vector3.one;
		dragObject.OnTouchBegin += OnTouchSelfBegin;
		dragObject.OnTouchEnd += OnTouchSelfEnd;
		dragObject.OnMoving += OnMoveSelf;
		// The starting yaw is kept separately so ResetLookAt can return to it after any number of
		// drags.
		mRoleAngle = base.transform.localRotation.eulerAngles.y;
		mOrginAngle = mRoleAngle;
	}

	protected bool OnTouchSelfBegin(DragObject sender)
	{
		mIsMoved = false;
		return false;
	}

	protected bool OnMoveSelf(DragObject sender, Vector2 delta)
	{
		mIsMoved = true;
		// Each drag event turns the model at most 15 degrees: delta is clamped to ±60 and then
		// divided by 4. For example, delta.x = -20 adds 5 degrees.
		delta.x = Mathf.Clamp(delta.x, -60f, 60f);
		mRoleAngle -= delta.x / 4f;
		// Killing the running tween first stops overlapping rotation tweens from fighting each
		// other.
		base.transform.DOKill();
		base.transform.DOLocalRotateQuaternion(Quaternion.Euler(0f, mRoleAngle, 0f), 0.15f);
		return false;
	}

	protected bool OnTouchSelfEnd(DragObject sender)
	{
		return true;
	}

	public void ResetLookAt()
	{
		mRoleAngle = mOrginAngle;
		base.transform.DOKill();
		base.transform.DOLocalRotateQuaternion(Quaternion.Euler(0f, mRoleAngle, 0f), 0.15f);
	}
}
