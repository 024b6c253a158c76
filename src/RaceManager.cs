/*
 * Coordinates one race. Ready hooks up the controller, builds the first two track segments and
 * places every runner side by side on the first segment's spline. StartGo then starts them. In
 * dynamic mode, each runner that finishes a spline moves onto the next segment, created on demand,
 * and the segment behind the lead runner is destroyed. Controller events steer only the reference
 * runner. In tutorial mode, runner tips freeze everyone and show an arrow until the matching
 * swipe. After three such swipes, tutorial mode ends and eNewbieTutorialFinish is raised.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class RaceManager : MonoBehaviour
{
    public RunnerEntityManager runnerEntityManager;
    public TrackSegmentManager trackSegmentManager;
    public RaceController raceController;
    public AutoCam autoCam;
    public GameObject newbieTutorialUIRoot;

    public float horseSpace = 3.7f;

    public int referenceSplineMotionIndex = 0;

    protected int mLastTrackSegmentIndex = 0;

    protected bool mIsNewbieTutorial = false;
    protected int mNewbieTutorialCount = 0;
    public bool isNewbieTutorial
    {
        get { return mIsNewbieTutorial; }
    }

    public enum E_RaceManagerEvent
    {
        eNewbieTutorialFinish
    }

    public delegate void RaceManagerCallback(E_RaceManagerEvent eventType);
    public event RaceManagerCallback onRaceManagerCallback;

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Reuses the segment if it exists. Otherwise it creates one with its path only, since no road
    /// is spawned here.
    /// </summary>
    protected void OnChangeNextSplinePath(RunnerEntity runnerEntity, int nextTrackSegmentIndex)
    {
        TrackSegment nextTrackSegment = trackSegmentManager.FindTrackSegment(nextTrackSegmentIndex);
        if (nextTrackSegment == null)
        {
            int trackSegmentTypeIndex = trackSegmentManager.ProduceTrackSegmentTypeIndex();
            TrackSegment.E_TrackSegmentCategory trackSegmentCategory = trackSegmentManager.ProduceTrackSegmentCategory();
            nextTrackSegment = trackSegmentManager.CreateTrackSegment(nextTrackSegmentIndex, trackSegmentTypeIndex, trackSegmentCategory);
            nextTrackSegment.SpawnPathSegment();
        }


        runnerEntity.GetSplineMotion().spline = nextTrackSegment.GetSplinePath();
        runnerEntity.SetCurrentTrackSegmentIndex(nextTrackSegmentIndex);   

        //destroy previous track segment
        if (runnerEntityManager.headTrackSegmentIndex - 1 >= 0)
        {
            // Removes the segment just behind the lead runner's segment. For example, a lead
            // runner on segment 5 removes segment 4. The list is refreshed only when
            // DestroyPathSegment reports success.
            TrackSegment previousTrackSegment = trackSegmentManager.FindTrackSegment(runnerEntityManager.headTrackSegmentIndex - 1);
            if (previousTrackSegment != null)
            {
                if (previousTrackSegment.DestroyPathSegment())
                {
                    trackSegmentManager.RefreshTrackSegmentList();
                }
            }
        }
    }

    /// <summary>
    /// Enables input with the tip's direction as the only accepted swipe. It freezes every runner
    /// and shows the matching arrow.
    /// </summary>
    protected void OnIntelligentRunnerTip(RunnerEntity runnerEntity, RaceController.E_ControllerType tipDirection)
    {
        raceController.SetControllerEnable(true);
        raceController.SetNewbieTutorialDirection(tipDirection);


        for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity item = runnerEntityManager.GetRunnerEntityByIndex(i);
            item.GetSplineMotion().isRun = false;
        }

        ShowNewbieTutorialArrow(tipDirection);
    }


    protected void OnController(RaceController.E_ControllerType type)
    {
        // Every swipe acts on the reference runner only.
        RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex);
        if(type == RaceController.E_ControllerType.eRight)
        {
            runnerEntity.TurnRight();
        }
        else if (type == RaceController.E_ControllerType.eLeft)
        {
            runnerEntity.TurnLeft();
        }
        else if (type == RaceController.E_ControllerType.eUp)
        {
            runnerEntity.Jump();
        }


        // In tutorial mode each accepted swipe disables input again, clears the expected
        // direction, resumes all runners and hides the arrow.
        if (mIsNewbieTutorial)
        {
            raceController.SetControllerEnable(false);
            raceController.SetNewbieTutorialDirection(RaceController.E_ControllerType.eNone);

            for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
            {
                RunnerEntity item = runnerEntityManager.GetRunnerEntityByIndex(i);
                item.GetSplineMotion().isRun = true;
            }

            HideNewbieTutorialArrow();

            mNewbieTutorialCount += 1;
            // On the third swipe, input stays on and tutorial mode is switched off everywhere. The
            // event is raised without a null check, so a subscriber must exist.
            if(mNewbieTutorialCount == 3)
            {
                raceController.SetControllerEnable(true);
                SetNewbieTutorialEnable(false); 
                onRaceManagerCallback(E_RaceManagerEvent.eNewbieTutorialFinish);
            }
        }

    }

    /// <summary>
    /// tipDirection must be right, left or up, matching child objects of the same names. With eNone
    /// no arrow is found.
    /// </summary>
    protected void ShowNewbieTutorialArrow(RaceController.E_ControllerType tipDirection)
    {
        GameObject arrowObj = null;
        if (tipDirection == RaceController.E_ControllerType.eRight)
        {
            arrowObj = WJUtils.FindGameObjectByName(newbieTutorialUIRoot, "right");
        }
        else if (tipDirection == RaceController.E_ControllerType.eLeft)
        {
            arrowObj = WJUtils.FindGameObjectByName(newbieTutorialUIRoot, "left");
        }
        else if (tipDirection == RaceController.E_ControllerType.eUp)
        {
            arrowObj = WJUtils.FindGameObjectByName(newbieTutorialUIRoot, "up");
        }
        arrowObj.SetActive(true);
        arrowObj.GetComponent<TweenPosition>().enabled = true;
    }

    /// <summary>
    /// Hides only the first active arrow, which fits the one-arrow-at-a-time use above.
    /// </summary>
    protected void HideNewbieTutorialArrow()
    {
        GameObject arrowObj = null;
        for(int i=0;i< newbieTutorialUIRoot.transform.childCount; i++)
        {
            arrowObj = newbieTutorialUIRoot.transform.GetChild(i).gameObject;
            if(arrowObj.activeSelf)
            {
                arrowObj.GetComponent<TweenPosition>().enabled = false;
                arrowObj.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Sets the tutorial flag on this manager, the controller and the reference runner together.
    /// The runner's intelligent module follows the same value.
    /// </summary>
    protected void SetNewbieTutorialEnable(bool _enable)
    {
        mIsNewbieTutorial= _enable;

        raceController.isNewbieTutorial = _enable;

        RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex);
        runnerEntity.isNewbieTutorial = _enable;

        runnerEntity.SetIntelligentModuleEnable(_enable);
    }



    protected void DestroyTempTrackSegment()
    {
        // The start-area object is removed 3 s after StartGo through a by-name Invoke.
        GameObject tempTrackSegment = GameObject.Find("P007StartRoot");
        if(tempTrackSegment != null)
        {
            Destroy(tempTrackSegment);
        }
    }


    /// <summary>
    /// Must run before StartGo. Input stays disabled until StartGo or a tutorial tip enables it.
    /// </summary>
    public void Ready(bool _isNewbieTutorial)
    {
        mIsNewbieTutorial = _isNewbieTutorial;

        //controller
        raceController.Init(mIsNewbieTutorial);
        raceController.onControllerEvent += OnController;
        raceController.SetControllerEnable(false);
        //track segment
        trackSegmentManager.LoadTrackSegmentTypeIndexConfig(mIsNewbieTutorial);

        TrackSegment firstTrackSegment = null;
        TrackSegment nextTrackSegment = null;

        // Dynamic mode builds segments 0 and 1 with path and road. Otherwise every segment is
        // built, and the manager's first two children are taken as current and next.
        if (trackSegmentManager.isDynamicLoad)
        {
            int trackSegmentTypeIndex = trackSegmentManager.ProduceTrackSegmentTypeIndex();
            TrackSegment.E_TrackSegmentCategory trackSegmentCategory = trackSegmentManager.ProduceTrackSegmentCategory();
            firstTrackSegment = trackSegmentManager.CreateTrackSegment(0, trackSegmentTypeIndex, trackSegmentCategory);
            firstTrackSegment.SpawnPathSegment();
            firstTrackSegment.SpawnRoadSegment(false);



            trackSegmentTypeIndex = trackSegmentManager.ProduceTrackSegmentTypeIndex();
            trackSegmentCategory = trackSegmentManager.ProduceTrackSegmentCategory();
            nextTrackSegment = trackSegmentManager.CreateTrackSegment(1, trackSegmentTypeIndex, trackSegmentCategory);
            nextTrackSegment.SpawnPathSegment();
            nextTrackSegment.SpawnRoadSegment(false);
        }
        else
        {
            trackSegmentManager.CreateAllTrackSegments();
            firstTrackSegment = trackSegmentManager.transform.GetChild(0).GetComponent<TrackSegment>();
            nextTrackSegment = trackSegmentManager.transform.GetChild(1).GetComponent<TrackSegment>();
        }

        trackSegmentManager.previousTrackSegment = null;
        trackSegmentManager.currentTrackSegment = firstTrackSegment;
        trackSegmentManager.nextTrackSegment = nextTrackSegment;
        trackSegmentManager.SetReferenceSplineMotion(runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex).GetSplineMotion());

        //runner entities
        for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(i);
            runnerEntity.RunnerSpace = horseSpace;
            // Every runner first gets tutorial off and its intelligent module on. The reference
            // runner is overridden further down.
            runnerEntity.isNewbieTutorial = false;
            runnerEntity.onIntelligentTip += OnIntelligentRunnerTip;
            runnerEntity.SetCurSplinePathIndex(i);
            runnerEntity.SetIntelligentModuleEnable(true);
            SplineMotion splineMotion = runnerEntity.GetSplineMotion();
            splineMotion.spline = trackSegmentManager.currentTrackSegment.GetSplinePath();
            // Spreads runners across the track around runner 1. With spacing 3.7, runners 0, 1 and
            // 2 sit at x offsets of -3.7, 0 and 3.7.
            splineMotion.positionOffset = new Vector3(horseSpace * (i-1), 0, 0);
        }

        if (trackSegmentManager.isDynamicLoad)
        {
            // Only dynamic mode swaps splines when a runner finishes one.
            runnerEntityManager.onSplineMotionFinishCallback += OnChangeNextSplinePath;
        }

        // The reference runner's tutorial flag and intelligent module follow the race mode, while
        // the other runners keep their module on.
        runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex).isNewbieTutorial = mIsNewbieTutorial;
        runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex).SetIntelligentModuleEnable(mIsNewbieTutorial);


        mLastTrackSegmentIndex = 0;

        autoCam.SetTarget(runnerEntityManager.GetRunnerEntityByIndex(referenceSplineMotionIndex).gameObject.transform);
    }


    public void StartGo()
    {
        // In tutorial mode input stays off until the first runner tip enables it.
        raceController.SetControllerEnable(!mIsNewbieTutorial);

        for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(i);
            runnerEntity.StartRun();
        }

        Invoke("DestroyTempTrackSegment", 3.0f);
    }

    public void Pause()
    {
        raceController.SetControllerEnable(false);
        for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(i);
            runnerEntity.PauseRun();
        }
    }

    public void Resume()
    {
        // Re-enables input whatever the tutorial state is.
        raceController.SetControllerEnable(true);
        for (int i = 0; i < runnerEntityManager.TotalRunnerCount; i++)
        {
            RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(i);
            runnerEntity.ResumeRun();
        }
    }

    public void RunnerFinish(int runnerIndex)
    {
        RunnerEntity runnerEntity = runnerEntityManager.GetRunnerEntityByIndex(runnerIndex); ;
        // Only the reference runner's finish stops its particles, disables input and releases the
        // camera.
        if (referenceSplineMotionIndex == runnerIndex)
        {
            runnerEntity.StopAllEffectParticle();
            raceController.SetControllerEnable(false);

            autoCam.SetTarget(null);
        }
    }

    public void DestroyUnnecessaryResources()
    {
        trackSegmentManager.DestroyUnnecessaryResources();
    }

}
