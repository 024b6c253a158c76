/*
 * Builds one piece of a race track at runtime. CreateTrackSegment makes an empty object holding
 * the index, type and category; then SpawnPathSegment and SpawnRoadSegment load prefabs named by
 * the type index. The road prefab's content roots each keep one randomly picked layout, whose
 * placeholder children are replaced by freshly loaded prefabs, while a finish segment drops that
 * content. The path and road halves are torn down separately, and the segment object goes with
 * whichever half is removed last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrackSegment : MonoBehaviour
{
    /// <summary>
    /// The numeric value picks the obstacle prefab subfolder, so eGrassland loads from folder 0 and
    /// eSnowfield from folder 1.
    /// </summary>
    public enum E_TrackSegmentCategory
    {
        eGrassland = 0,
        eSnowfield,
    }
    public GameObject mRoadSegmentRoot;
    public GameObject mObstaclesRoot;
    public GameObject mPropsRoot;
    public GameObject mCoinsRoot;
    public GameObject mTriggerRoot;
    protected int mTrackSegmentIndex;
    protected int mTrackSegmentTypeIndex;
    protected E_TrackSegmentCategory mTrackSegmentCategory;

    protected GameObject mPathSegmentRoot;
    /// <summary>
    /// Assigned only in SpawnPathSegment, so GetSplinePath returns null before that runs.
    /// </summary>
    protected Spline mPathSegmentSpline;

    // Use this for initialization
    private void Awake()
    {
        // Wires up only an object that already has exactly two children, taking the first as the
        // path root and the second as the road root; the content roots and the spline are left
        // unset.
        if (gameObject.transform.childCount == 2)
        {
            mPathSegmentRoot = gameObject.transform.GetChild(0).gameObject;
            mRoadSegmentRoot = gameObject.transform.GetChild(1).gameObject;
        }
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
    }

    public int TrackSegmentIndex
    {
        get { return mTrackSegmentIndex; }
        set { mTrackSegmentIndex = value; }
    }

    public int TrackSegmentTypeIndex
    {
        get { return mTrackSegmentTypeIndex; }
        set { mTrackSegmentTypeIndex = value; }
    }

    public E_TrackSegmentCategory TrackSegmentCategory
    {
        get { return mTrackSegmentCategory; }
        set { mTrackSegmentCategory = value; }
    }

    protected void SpawnObstacles()
    {
        int childCount = mObstaclesRoot.transform.childCount;
        // Every layout child whose index differs from randomIndex is destroyed, and the matching
        // one, if any, becomes the template. Destroy is deferred to the end of the frame, so
        // GetChild(i) keeps returning the original children during this loop.
        int randomIndex = WJUtils.RandomInt(childCount);
        GameObject childGameObj = null;
        for (int i = 0; i < childCount; ++i)
        {
            if (i != randomIndex)
            {
                Destroy(mObstaclesRoot.transform.GetChild(i).gameObject);
            }
            else
            {
                childGameObj = mObstaclesRoot.transform.GetChild(i).gameObject;
            }
        }
        // Stays null when no child matched randomIndex, for example when the root is empty, and
        // nothing is spawned.
        if (childGameObj != null)
        {
            // The three lists are filled in step, so index i describes the same placeholder; each
            // placeholder is recorded and then destroyed, and the second loop recreates it at the
            // same local position.
            List<Vector3> childPosList = new List<Vector3>();
            List<string> childNameList = new List<string>();
            List<int> childRandomTypeCount = new List<int>(); // 同一个Prop类型随机数目
            for (int i = 0; i < childGameObj.transform.childCount; ++i)
            {
                Transform child = childGameObj.transform.GetChild(i);
                childPosList.Add(child.localPosition);
                childNameList.Add(child.name);
                childRandomTypeCount.Add(child.gameObject.GetComponent<RaceObstacle>().randomTypeCount);
                Destroy(child.gameObject);
            }
            for (int i = 0; i < childPosList.Count; ++i)
            {
                string childName = childNameList[i];
                // Keeps the name up to its last underscore and appends a variant number. For
                // example, Rock_2 with randomTypeCount 3 becomes Rock_ plus the drawn number, such
                // as Rock_1, loaded from Objects/0/Rock_1 on grassland. A name without an
                // underscore is cut to empty, leaving only the number.
                childName = childName.Remove(childName.LastIndexOf("_") + 1);
                childName += WJUtils.RandomInt(childRandomTypeCount[i]);
                string childPrefabPath = "Entities/RaceScene/Prefab/Objects/" + (int)mTrackSegmentCategory + "/" + childName;
                GameObject childInstance = WJUtils.InstantiatePrefab(childPrefabPath, childGameObj);
                childInstance.transform.localPosition = childPosList[i];
                childInstance.name = childName;
            }
        }
    }

    /// <summary>
    /// Runs the same keep-one-layout pass as SpawnObstacles, but each placeholder is recreated from
    /// the prefab of its exact name directly under Objects, with no category folder and no variant
    /// pick.
    /// </summary>
    protected void SpawnProps()
    {
        int childCount = mPropsRoot.transform.childCount;
        int randomIndex = WJUtils.RandomInt(childCount);
        GameObject childGameObj = null;
        for (int i = 0; i < childCount; ++i)
        {
            if (i != randomIndex)
            {
                Destroy(mPropsRoot.transform.GetChild(i).gameObject);
            }
            else
            {
                childGameObj = mPropsRoot.transform.GetChild(i).gameObject;
            }
        }
        if (childGameObj != null)
        {
            List<Vector3> childPosList = new List<Vector3>();
            List<string> childNameList = new List<string>();
            for (int i = 0; i < childGameObj.transform.childCount; ++i)
            {
                Transform child = childGameObj.transform.GetChild(i);
                childPosList.Add(child.localPosition);
                childNameList.Add(child.name);
                Destroy(child.gameObject);
            }
            for (int i = 0; i < childPosList.Count; ++i)
            {
                string childPrefabPath = "Entities/RaceScene/Prefab/Objects/" + childNameList[i];
                GameObject childInstance = WJUtils.InstantiatePrefab(childPrefabPath, childGameObj);
                childInstance.transform.localPosition = childPosList[i];
                childInstance.name = childNameList[i];
            }
        }
    }

    /// <summary>
    /// Runs the same pass as SpawnProps, applied to the coins root.
    /// </summary>
    protected void SpawnCoins()
    {
        int childCount = mCoinsRoot.transform.childCount;
        int randomIndex = WJUtils.RandomInt(childCount);
        GameObject childGameObj = null;
        for (int i = 0; i < childCount; ++i)
        {
            if (i != randomIndex)
            {
                Destroy(mCoinsRoot.transform.GetChild(i).gameObject);
            }
            else
            {
                childGameObj = mCoinsRoot.transform.GetChild(i).gameObject;
            }
        }
        if (childGameObj != null)
        {
            List<Vector3> childPosList = new List<Vector3>();
            List<string> childNameList = new List<string>();
            for (int i = 0; i < childGameObj.transform.childCount; ++i)
            {
                Transform child = childGameObj.transform.GetChild(i);
                childPosList.Add(child.localPosition);
                childNameList.Add(child.name);
                Destroy(child.gameObject);
            }
            for (int i = 0; i < childPosList.Count; ++i)
            {
                string childPrefabPath = "Entities/RaceScene/Prefab/Objects/" + childNameList[i];
                GameObject childInstance = WJUtils.InstantiatePrefab(childPrefabPath, childGameObj);
                childInstance.transform.localPosition = childPosList[i];
                childInstance.name = childNameList[i];
            }
        }
    }

    // static method
    public static TrackSegment CreateTrackSegment(GameObject parentObj, int trackSegmentIndex, int trackSegmentTypeIndex, E_TrackSegmentCategory trackSegmentCategory, Vector3 startPos)
    {
        // Only records the indices and category; no content exists until the Spawn methods run,
        // and both of them build their prefab names from the type index.
        GameObject trackSegmentObj = new GameObject();
        trackSegmentObj.name = "TrackSegment_" + trackSegmentIndex;
        trackSegmentObj.transform.parent = parentObj.transform;
        // Set after parenting, so startPos is applied as a world position.
        trackSegmentObj.transform.position = startPos;
        TrackSegment trackSegment = trackSegmentObj.AddComponent<TrackSegment>();
        trackSegment.TrackSegmentIndex = trackSegmentIndex;
        trackSegment.TrackSegmentTypeIndex = trackSegmentTypeIndex;
        trackSegment.TrackSegmentCategory = trackSegmentCategory;
        return trackSegment;
    }

    public void SpawnPathSegment()
    {
        string pathSegmentPrefabPath = "Entities/RaceScene/Prefab/PathSegment/PathSegment_" + mTrackSegmentTypeIndex;
        mPathSegmentRoot = WJUtils.InstantiatePrefab(pathSegmentPrefabPath, gameObject);
        mPathSegmentSpline = mPathSegmentRoot.GetComponent<Spline>();
    }

    public Spline GetSplinePath()
    {
        return mPathSegmentSpline;
    }

    public void SpawnRoadSegment(bool isHasFinishLine)
    {
        string roadSegmentPrefabPath = "Entities/RaceScene/Prefab/RoadSegment/RoadSegment_" + mTrackSegmentTypeIndex;
        mRoadSegmentRoot = WJUtils.InstantiatePrefab(roadSegmentPrefabPath, gameObject);
        mObstaclesRoot = WJUtils.FindGameObjectByName(mRoadSegmentRoot, "ObstaclesRoot");
        mPropsRoot = WJUtils.FindGameObjectByName(mRoadSegmentRoot, "PropsRoot");
        mCoinsRoot = WJUtils.FindGameObjectByName(mRoadSegmentRoot, "CoinsRoot");
        mTriggerRoot = WJUtils.FindGameObjectByName(mRoadSegmentRoot, "TriggerRoot");
        // A finish segment removes its obstacle, prop and coin roots without running any spawn
        // pass.
        if (isHasFinishLine)
        {
            Destroy(mObstaclesRoot); // 终点段不需要Obstacles
            Destroy(mPropsRoot); // 终点段不需要Props
            Destroy(mCoinsRoot); // 终点段不需要Coins
        }
        else
        {
            SpawnObstacles();
            SpawnProps();
            SpawnCoins();
            // Other segments remove any FinishLine under the trigger root, so one road prefab
            // serves both cases.
            GameObject finishLine = WJUtils.FindGameObjectByName(mTriggerRoot, "FinishLine");
            if (finishLine != null)
            {
                Destroy(finishLine); // 只有终点段需要FinishLine
            }
        }
    }

    public bool DestroyPathSegment()
    {
        // DestroyImmediate detaches the child at once, so the childCount check sees it gone; true
        // means the road half was already removed and the whole segment object is now deleted.
        DestroyImmediate(mPathSegmentRoot);
        if (gameObject.transform.childCount == 0) // 如果自己没有孩子了(RoadSegment也已经被删除啦)
        {
            DestroyImmediate(gameObject);
            return true;
        }
        return false;
    }

    public bool DestroyRoadSegment()
    {
        // Mirrors DestroyPathSegment, so either teardown order ends with the segment object
        // removed.
        DestroyImmediate(mRoadSegmentRoot);
        if (gameObject.transform.childCount == 0) // 如果自己没有孩子了(PathSegment也已经被删除啦)
        {
            DestroyImmediate(gameObject);
            return true;
        }
        return false;
    }
}
