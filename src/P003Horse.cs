/*
 * Sets up a rotatable horse model: on wake it replaces its child colliders with one trigger box,
 * places random twig props on named anchor points, hooks touch-drag handlers onto itself and the
 * background, and starts a timer that plays idle variations. Dragging turns the horse around its
 * vertical axis while CanRotateHorse is set, and lifting the touch schedules a return to the base
 * idle clip. Public methods bake skinned part meshes into mesh colliders and ease the yaw back to
 * its starting angle.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using ED;

public class P003Horse : MonoBehaviour
{
    /// <summary>
    /// Clip names picked at random by RandomIdle and OnSelfClick; StopTurn checks these same two
    /// names, so keep them in step.
    /// </summary>
    protected string[] RandomIdleArr = new string[] {"aniIdle01","aniSide"};

    public float RotateSpeed = 1.0f;
    /// <summary>
    /// Current yaw in degrees, built up by dragging and written to localRotation; mOrginAngle keeps
    /// the yaw read in InitDrag for ResetLookAt.
    /// </summary>
    protected float mRoleAngle;
    protected float mOrginAngle;
    /// <summary>
    /// Scratch mesh that each bake call writes into before handing it to a MeshCollider.
    /// </summary>
    protected Mesh backMesh;
    protected List<Transform> TreeBranchList;
    protected BoxCollider horseCollider;
    public RandomIdleController mRandomIdleController;
    public bool CanRotateHorse;
    public int mLeftTreeBranchNumber;
    public int mRightTreeBranchNumber;
    public bool mGameFinish;
    
    public AnimatorEntity OldAnimatorEntity{get;protected set;}

    /// <summary>
    /// Count of twigs placed by InitTreeBranch, split by anchor side.
    /// </summary>
    public int mTreeBranchNumber => mLeftTreeBranchNumber + mRightTreeBranchNumber;

    void Awake()
    {
        backMesh = new Mesh();
        // Every existing child collider is disabled before the box is added, so the new trigger
        // box is the one left enabled.
        Collider[] allCollider = gameObject.GetComponentsInChildren<Collider>();
        foreach(var item in allCollider)
        {
            item.enabled = false;
        }
        BoxCollider temp = gameObject.AddComponent<BoxCollider>();
        temp.size = new Vector3(1, 1, 2.2f);
        temp.center = new Vector3(0,1.6f,0.3f);
        temp.isTrigger = true;
        horseCollider = temp;


        OldAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        InitTreeBranch();
        InitDrag();
        InitRandomIdle();
    }

    protected void RandomIdle()
    {
        // A variation only starts from the base idle clip, so a turn or a running variation is not
        // cut off.
        if(OldAnimatorEntity.IsPlaying("aniIdle", 0))
            OldAnimatorEntity.PlayAnimation(RandomIdleArr[UnityEngine.Random.Range(0, RandomIdleArr.Length)], 0.1f, 1, 1f, true, 0);
        // Integer Range excludes the upper bound, so the wait is 10, 12 or 14.
        mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
        mRandomIdleController.isEnable = true;
    }
    protected void InitRandomIdle()
    {
        mRandomIdleController = gameObject.AddComponent<RandomIdleController>();
        mRandomIdleController.OnTrigger = RandomIdle;
        mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
        mRandomIdleController.isEnable = true;
    }
    protected void InitTreeBranch()
    {
        TreeBranchList = new List<Transform>();
        // Collects up to sixteen anchors, indices 0 to 7 on each side; names that are not found
        // are skipped.
        for (int i = 0; i < 8; ++i)
        {
            GameObject temp = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "LeftTreePos_" + i);
            if (temp != null)
                TreeBranchList.Add(temp.transform);
            temp = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "RightTreePos_" + i);
            if (temp != null)
                TreeBranchList.Add(temp.transform);
        }
        int length = 6;
        // Six twigs are placed only when more than six anchors exist, and removing each chosen
        // anchor keeps two twigs off one spot; with 16 anchors, picks draw from 16, then 15, down
        // to 11 remaining.
        if (length < TreeBranchList.Count)
        {
            for (int i = 0; i < length; ++i)
            {
                int index = Random.Range(0, TreeBranchList.Count);
                // Integer Range(1, 3) yields 1 or 2, choosing between two twig prefabs.
                GameObject treeBranch = WJUtils.InstantiatePrefab("Entities/Items/Prefab/twig_0" + Random.Range(1, 3), TreeBranchList[index].gameObject);
                BoxCollider treeBranchCollider = treeBranch.AddComponent<BoxCollider>();
                treeBranchCollider.size *= 2;
                treeBranch.name = "TreeBranch";
                // Side comes from the anchor name prefix, matching the LeftTreePos_ names above.
                bool isLeftTreeBranch = TreeBranchList[index].name.StartsWith("L");
                treeBranch.AddComponent<P003TreeBranch>().IsLeftTreeBranch = isLeftTreeBranch;
                if (isLeftTreeBranch)
                    mLeftTreeBranchNumber ++;
                else
                    mRightTreeBranchNumber ++;
                TreeBranchList.RemoveAt(index);
            }
        }
    }
    public void InitDrag()
    {
        var drag = gameObject.AddComponent<DragObject>();
        drag.NoTouchEffect = true;
        drag.CanDragMove = false;
        drag.OnTouchBegin += OnTouchSelfBegin;
        drag.OnMoving += OnSelfMoving;
        drag.OnTouchEnd += OnTouchSelfEnd;
        drag.OnClick += OnSelfClick;
        // Starting yaw is recorded once here as the target for ResetLookAt.
        mOrginAngle = mRoleAngle = transform.localRotation.eulerAngles.y;
        
        // The background gets the begin, move and end handlers but no click, so drags anywhere on
        // it also turn the horse.
        var bg = GameObject.Find("BackGround").AddComponent<DragObject>();
        bg.NoTouchEffect = true;
        bg.CanDragMove = false;
        bg.OnTouchBegin += OnTouchSelfBegin;
        bg.OnMoving += OnSelfMoving;
        bg.OnTouchEnd += OnTouchSelfEnd;
    }

    public void SetCollider(Vector3 size, Vector3 center)
    {
        horseCollider.size = size;
        horseCollider.center = center;
    }

    public void ResetLookAt()
    {
        mRoleAngle = mOrginAngle;
        // Completing and killing tweens on this transform first keeps an earlier rotation from
        // competing with the new 1.8 second one.
        DOTween.Complete(transform);
        DOTween.Kill(transform);
        transform.DOLocalRotateQuaternion(Quaternion.Euler(0, mRoleAngle, 0), 1.8f).OnComplete(
            ()=>{
                // Idle and the random-idle timer resume only once the rotation has finished.
                OldAnimatorEntity.PlayAnimation("aniIdle", 0.5f, 1, 1f, true, 0);
                mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
                mRandomIdleController.isEnable = true;
            });
        OldAnimatorEntity.PlayAnimation("aniTurn", 0.1f, 1, 1f, true, 0);
    }
    public void EnablePartCollider(string partName)
    {
        SkinnedMeshRenderer smr = WJUtils.FindGameObjectByNameInAllChildren(gameObject, partName).GetComponentInChildren<SkinnedMeshRenderer>();
        // Bakes the current skinned pose, so the collider matches the deformed shape at this
        // moment.
        smr.BakeMesh(backMesh);

        //在part节点下创建一个空的物体，其下为这一部分添加碰撞器
        GameObject go = new GameObject(partName + "_Collider");
        // A zeroed local transform under the renderer lines the baked mesh up with it; the
        // partName_Collider name is what RemovePartCollider searches for.
        go.transform.parent = smr.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        MeshCollider tempMeshCollider = go.AddComponent<MeshCollider>();
        tempMeshCollider.sharedMesh = backMesh;
    }
    public void RemovePartCollider(string partName)
    {
        GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, partName + "_Collider");
        GameObject.Destroy(obj);
    }

    public void UpdatePartColliderMesh(string partName)
    {
        SkinnedMeshRenderer smr = WJUtils.FindGameObjectByNameInAllChildren(gameObject, partName).GetComponentInChildren<SkinnedMeshRenderer>();
        smr.BakeMesh(backMesh);
        // Takes the first MeshCollider under the renderer, normally the one EnablePartCollider
        // made, and re-bakes it to the current pose.
        MeshCollider tempCollider = smr.transform.GetComponentInChildren<MeshCollider>();
        tempCollider.sharedMesh = backMesh;
        tempCollider.enabled = true;
    }

    public MeshCollider RefreshMeshCollider(string name)
    {
        GameObject obj = WJUtils.FindGameObjectByNameInAllChildren(gameObject, name);
        MeshCollider tempCollider = obj.GetComponent<MeshCollider>();
        // A MeshCollider is added only on first use, so repeated calls reuse one component; the
        // renderer must sit on the named object itself.
        if (tempCollider == null)
            tempCollider = obj.AddComponent<MeshCollider>();
        SkinnedMeshRenderer tempSkinnedMeshRenderer = obj.GetComponent<SkinnedMeshRenderer>();
        tempSkinnedMeshRenderer.BakeMesh(backMesh);
        tempCollider.sharedMesh = backMesh;
        tempCollider.enabled = true;
        return tempCollider;
    }
    protected void StopTurn()
    {
        // Skips the reset while a random idle variation plays, letting it finish.
        if (!OldAnimatorEntity.IsPlaying("aniIdle01", 0) && !OldAnimatorEntity.IsPlaying("aniSide", 0))
        {
            OldAnimatorEntity.PlayAnimation("aniIdle", 0.3f, 1, 1f, true, 0);
            mRandomIdleController.intervalTime = UnityEngine.Random.Range(5, 8) * 2;
            mRandomIdleController.isEnable = true;
        }
    }
    protected bool OnSelfClick(DragObject sender)
    {
        if(mGameFinish && OldAnimatorEntity.IsPlaying("aniIdle",0))
            OldAnimatorEntity.PlayAnimation(RandomIdleArr[UnityEngine.Random.Range(0, RandomIdleArr.Length)], 0.1f, 1, 1f, true, 0);
        return false;
    }
    protected bool OnSelfMoving(DragObject drag, Vector2 delta)
    {
        if (CanRotateHorse)
        {
            // With RotateSpeed 1, a delta of 40 turns 10 degrees and 100 is clamped to 60, turning
            // 15; a larger RotateSpeed turns slower, and dragging right lowers the yaw.
            delta.x = Mathf.Clamp(delta.x, -60, 60);
            mRoleAngle -= delta.x / (4 * RotateSpeed);
            transform.localRotation = Quaternion.Euler(new Vector3(0, mRoleAngle, 0));
            if (!OldAnimatorEntity.IsPlaying("aniTurn", 0))
                OldAnimatorEntity.PlayAnimation("aniTurn", 0.1f, 1, 1f, true, 0);
        }
        return false;
    }

    protected bool OnTouchSelfEnd(DragObject sender)
    {
        if (CanRotateHorse)
            Invoke("StopTurn", 0.25f);
        return true;
    }
    protected bool OnTouchSelfBegin(DragObject sender)
    {
        return false;
    }
}
