/*
 * Horse role that sets "Bip001" as the bone root before the base awake runs, then adds an
 * AnimatorEntity exposed as OldAnimatorEntity.
 */
using UnityEngine;

public class P001Horse : HorseRole
{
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
}
