/*
 * Sets up the princess on top of PrincessRole. BonesRoot is pointed at the "Bip001" child before
 * the base setup runs, and an AnimatorEntity is added afterwards and exposed through
 * OldAnimatorEntity. The touch handlers only return fixed values.
 */
using UnityEngine;

public class P004Princess : PrincessRole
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

        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
    }

    protected override void SuperStart()
    {
        base.SuperStart();

    }

    protected override void SuperDestroy()
    {
        base.SuperDestroy();
    }

    protected bool OnTouchSelfBegin(DragObject sender)
    {
        return false;
    }

    protected bool OnMoveSelf(DragObject sender, Vector2 delta)
    {
        return false;
    }

    protected bool OnTouchSelfEnd(DragObject sender)
    {
        return true;
    }
}
