/*
 * Draws one icon per registered runner along a bar and slides each icon in LateUpdate by the
 * runner's world z over the total distance. AddListenerRunner fills three parallel lists: runners,
 * icons and active flags. Start(float) sets the distance and activates every flag. When a runner
 * reaches the end, its icon is pinned and RunnerProgressFinish fires with its index. Once no
 * runner remains active, updating stops and RaceProgressBarFinish fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceProgressBar : MonoBehaviour
{
    public ED_Void RaceProgressBarFinish;
    public ED_Void_I RunnerProgressFinish;



    /// <summary>
    /// The default of 1 keeps the division in LateUpdate finite before Start sets the real
    /// distance.
    /// </summary>
    protected float mTotalDistance = 1;
    protected List<RunnerEntity> mRunnerEntityList;
    protected List<UISprite> mRunnerIconList;
    protected List<bool> mRunnerIsProgressList;
    protected GameObject mIconRoot;
    protected float mIconBeginToEndDis;

    protected bool mIsRunning = false;
    public bool IsRunning
    {
        get { return mIsRunning; }
        set { mIsRunning = value; }
    }

    void Awake()
    {
        mRunnerEntityList = new List<RunnerEntity>();
        mRunnerIconList = new List<UISprite>();
        mRunnerIsProgressList = new List<bool>();
        mIconRoot = WJUtils.FindGameObjectByName(gameObject, "IconRoot");
        GameObject iconEndPos = WJUtils.FindGameObjectByName(mIconRoot, "IconEndPos");
        // The end marker's local x is the bar length, so progress 0.5 with an end at 400 puts the
        // icon at x 200.
        mIconBeginToEndDis = iconEndPos.transform.localPosition.x;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void LateUpdate()
    {
        if (mIsRunning)
        {
            for (int i = 0; i < mRunnerEntityList.Count; i++)
            {
                if (!mRunnerIsProgressList[i])
                {
                    continue;
                }

                // Progress uses absolute z, which assumes the race starts at z 0.
                float progress = mRunnerEntityList[i].gameObject.transform.position.z / mTotalDistance;
                if (progress < 1.0f)
                {
                    float iconPosX = mIconBeginToEndDis * progress;

                    mRunnerIconList[i].gameObject.transform.localPosition = new Vector3(iconPosX, mRunnerIconList[i].gameObject.transform.localPosition.y, mRunnerIconList[i].gameObject.transform.localPosition.z);
                }
                else
                {
                    mRunnerIconList[i].gameObject.transform.localPosition = new Vector3(mIconBeginToEndDis, mRunnerIconList[i].gameObject.transform.localPosition.y, mRunnerIconList[i].gameObject.transform.localPosition.z);
                    // Clearing the flag makes each runner's finish callback fire once.
                    mRunnerIsProgressList[i] = false;

                    if (RunnerProgressFinish != null)
                    {
                        RunnerProgressFinish(i);
                    }

                    if (IsRaceProgressFinish())
                    {
                        mIsRunning = false;

                        if (RaceProgressBarFinish != null)
                        {
                            RaceProgressBarFinish();
                        }
                    }
                }
            }
        }
    }

    protected bool IsRaceProgressFinish()
    {
        for (int i = 0; i < mRunnerIsProgressList.Count; i++)
        {
            if (mRunnerIsProgressList[i])
            {
                return false;
            }
        }
        return true;
    }

    public void Start(float totalDistance)
    {
        mTotalDistance = totalDistance;
        mIsRunning = true;
        // Only runners added before this call become active; later ones stay inactive until Start
        // runs again.
        for (int i = 0; i < mRunnerIsProgressList.Count; i++)
        {
            mRunnerIsProgressList[i] = true;
        }
    }

    public void AddListenerRunner(RunnerEntity _runnerEntity, string iconName, int depth, Vector3 localPos)
    {
        mRunnerEntityList.Add(_runnerEntity);
        mRunnerIsProgressList.Add(false);

        UIAtlas atlas = Resources.Load("UI/NGUI_Atlas/Game/Game", typeof(UIAtlas)) as UIAtlas;
        UISprite runnerIconSprite = NGUITools.AddSprite(mIconRoot, atlas, iconName, int.MaxValue);
        runnerIconSprite.MakePixelPerfect();
        runnerIconSprite.name = _runnerEntity.name;
        runnerIconSprite.depth = depth;
        runnerIconSprite.transform.localPosition = localPos;
        mRunnerIconList.Add(runnerIconSprite);
    }

}
