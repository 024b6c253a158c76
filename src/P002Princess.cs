/*
 * Sets BonesRoot to the "Bip001" child before the base awake runs, then adds the AnimatorEntity
 * that OldAnimatorEntity returns.
 */
using UnityEngine;
using DG.Tweening;

public class P002Princess : PrincessRole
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
        BonesRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Bip001");
        base.SuperAwake();
        mAnimatorEntity = this.gameObject.AddComponent<AnimatorEntity>();
    }


}
