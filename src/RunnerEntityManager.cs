/*
 * Collects the child runners named Runner_0 up to Runner_{n-1} in Awake and subscribes to each
 * runner's SplineMotion completion in Start. On every completion it counts that runner's finished
 * segments, updates the highest and lowest counts across all runners, and raises
 * onSplineMotionFinishCallback with a segment index. Start depends on every RunnerEntity having
 * created its SplineMotion in its own Awake. List order follows the numeric suffix of the child
 * names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RunnerEntityManager : MonoBehaviour
{
    //////////////////////////////////////////////////////////////////////////
    //						Public Variable
    //////////////////////////////////////////////////////////////////////////
    //马匹数量
    protected int mTotalRunnerCount = 3;
    /// <summary>
    /// Read only in Awake, so it must be set before then. The default is 3.
    /// </summary>
    public int TotalRunnerCount
    {
        get
        {
            return mTotalRunnerCount;
        }

        set
        {
            mTotalRunnerCount = value;
        }
    }

    public delegate void SplineMotionFinishCallback(RunnerEntity runnerEntity, int nextTrackSegmentIndex);
    /// <summary>
    /// Passes the runner that just finished and a segment index. The index is the new highest count
    /// when this completion sets a new record, and otherwise this runner's own count.
    /// </summary>
    public event SplineMotionFinishCallback onSplineMotionFinishCallback;
    //最后到达终点的马的赛道片段
    public int lastTrackSegmentIndex = 0;
    //最先到达终点的马的赛道片段
    public int headTrackSegmentIndex = 0;
    
    //////////////////////////////////////////////////////////////////////////
    //						Protected Variable
    //////////////////////////////////////////////////////////////////////////
    
    //Entity类型管理对象的数组
    protected List<RunnerEntity> mRunnerEntityList;

    //////////////////////////////////////////////////////////////////////////
    //						Public Function
    //////////////////////////////////////////////////////////////////////////

    private void Awake()
    {
        mRunnerEntityList = new List<RunnerEntity>();
        for (int i = 0; i < mTotalRunnerCount; i++)
        {
            GameObject runnerEntityGameObject = WJUtils.FindGameObjectByName(gameObject, "Runner_" + i);
            RunnerEntity runnerEntity = runnerEntityGameObject.GetComponent<RunnerEntity>();
            if (null == runnerEntity)
            {
                // A Runner_i child without a RunnerEntity gets one added, so every listed child
                // has one.
                runnerEntity = runnerEntityGameObject.AddComponent<RunnerEntity>();
            }
            mRunnerEntityList.Add(runnerEntity);
        }
    }

    void Start()
    {
        //注册样条长度结束回调
        for (int i = 0; i < mRunnerEntityList.Count; i++)
        {
            mRunnerEntityList[i].GetSplineMotion().onCallback += SplineMotionFinish; 
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Finds the finishing runner by reference to its SplineMotion and increments that runner's
    /// count. For example, counts [2,1,1] and runner 0 finishes: its count becomes 3, the highest
    /// becomes 3, the lowest becomes 1, and the callback gets (runner 0, 3). If runner 1 then
    /// finishes, making [3,2,1], the highest stays 3 and the callback gets (runner 1, 2).
    /// </summary>
    protected void SplineMotionFinish(SplineMotion splineMotion)
    {
        //是哪一个管理类到达终点
        RunnerEntity runnerEntity = null;
        for (int i = 0; i < mRunnerEntityList.Count; i++)
        {
            RunnerEntity itemRunnerEntity = mRunnerEntityList[i];
            if (splineMotion == itemRunnerEntity.GetSplineMotion())
            {
                itemRunnerEntity.SetSplineFinishCount(itemRunnerEntity.GetSplineFinishCount() + 1);
                runnerEntity = itemRunnerEntity;
                break;
            }
        }

        //初始化最远赛道片段为当前赛道片段
        int nextTrackSegmentIndex = runnerEntity.GetSplineFinishCount();
        // Starts at this runner's count and is lowered to the smallest count among all runners.
        headTrackSegmentIndex = nextTrackSegmentIndex;
        for (int i = 0; i < mRunnerEntityList.Count; i++)
        {
            //最远片段为最大的片段
            if (lastTrackSegmentIndex < mRunnerEntityList[i].GetSplineFinishCount())
            {
                lastTrackSegmentIndex = mRunnerEntityList[i].GetSplineFinishCount();
                nextTrackSegmentIndex = lastTrackSegmentIndex;
            }
            //最近片段为最小的片段，但是不排除0所有马在同一赛道片段
            if (headTrackSegmentIndex > mRunnerEntityList[i].GetSplineFinishCount())
            {
                headTrackSegmentIndex = mRunnerEntityList[i].GetSplineFinishCount();
            }
        }

        if (null != onSplineMotionFinishCallback)
        {
            onSplineMotionFinishCallback(runnerEntity, nextTrackSegmentIndex);
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //						Interactive Function
    //////////////////////////////////////////////////////////////////////////

    #region Get Set function

    //获取对应索引个体
    public RunnerEntity GetRunnerEntityByIndex(int index)
    {
        // Index must be within 0..Count-1; List throws ArgumentOutOfRangeException otherwise.
        return mRunnerEntityList[index];
    }
    #endregion
}
