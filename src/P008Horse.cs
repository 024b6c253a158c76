/*
 * Walks a horse through a list of waypoints in order inside a coroutine, turning toward each over
 * 0.2 seconds and stepping toward it at mSpeed units per second, then invokes the callback given
 * to Move. SuperAwake adds the horse's own AnimatorEntity and exposes it as OldAnimatorEntity.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class P008Horse : HorseRole
{
	protected ED_Void mCallBack;
	protected Vector3[] mWayPoints;
	protected int mIndex = 0;

	public float mSpeed = 2;

	public AnimatorEntity OldAnimatorEntity
	{
		get;
		protected set;
	}

	protected override void SuperAwake()
	{
		base.SuperAwake();
		OldAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
	}

	/// <summary>
	/// 马移动至终点算法
	/// </summary>
	/// <param name="wayPoints"></param>
	/// <param name="callBack"></param>
	public void Move(Vector3[] wayPoints, ED_Void callBack)
	{
		mWayPoints = wayPoints;
		mCallBack = callBack;
		StartCoroutine(MoveTo());
	}

	IEnumerator MoveTo()
	{
		while (mIndex < mWayPoints.Length)
		{
			var CurrrentPostion = mWayPoints[mIndex++];

			var mRotation = Quaternion.LookRotation(CurrrentPostion - transform.position);

			// Stops any rotation tween still running toward the previous waypoint before starting
			// the new turn.
			transform.DOKill();
			transform.DORotateQuaternion(mRotation, 0.2f);

			// A waypoint counts as reached within 0.05 units; the step is taken after the yield,
			// so movement toward each waypoint begins one frame later.
			while ((CurrrentPostion - transform.position).magnitude > 0.05f)
			{
				yield return null;
				transform.position += (CurrrentPostion - transform.position).normalized * mSpeed * Time.deltaTime;
			}
		}

		// Reset after the last waypoint so a later Move starts from the first point again.
		mIndex = 0;

		if (mCallBack != null)
		{
			mCallBack();
		}
	}
}
