/*
 * Moves a horse and princess along a spline through a training course and reacts to trigger zones
 * by their names. Entering a Dangerous zone picks that zone's action camera and copies
 * mNextObstacleState into mCurProgressState. The Hurdle, Tabbing and Turn obstacles then send
 * TrainingType and Progress integers to both animators, and a progress of 0 makes the obstacle
 * play its Trigger animation and become the failure obstacle. RecordPoint zones save a checkpoint
 * that ResetRecord and ResetCamaraRecordPoint rewind to. Animator callbacks reset the parameters,
 * and finishing is held back until the entity leaves a Dangerous zone.
 */
using UnityEngine;
using DG.Tweening;

public class TrainerEntity : MonoBehaviour
{
    public GameObject playerMainCamera;
    public P006AnimatorStateMachine.AniCallBack onAniCallBack;

    protected GameObject mHorseModel;
    protected GameObject mPrincessModel;

    protected SplineMotion mSplineMotion;
    protected Animator mHorseAnimator;
    protected Animator mPrincessAnimator;
    protected P006AnimatorStateMachine mHorseAniStateMachine;

    /// <summary>
    /// Set to 1 by the success-end and failure-end callbacks and to 0 by the finish-end callback.
    /// It takes effect only at the next Dangerous zone.
    /// </summary>
    protected int mNextObstacleState;
    protected float mRecordLength;
    protected bool mIsDangerous;
    protected bool mIsTrainingFinish;

    protected GameObject mCurActionCamera;
    protected Animator mPivotCameraAnimator;
    protected float mPivotNormalizedTime;


    /// <summary>
    /// While this is set, obstacle and RecordPoint entries are ignored. It is cleared when the
    /// entity leaves a RecordPoint.
    /// </summary>
    protected GameObject mFailureObstacle;

    /// <summary>
    /// Starts at 1. A value of 0 sends the next obstacle into its Trigger animation.
    /// </summary>
    protected int mCurProgressState = 1;

    void Awake()
    {
        // Needs children named Horse and princess that carry Animators, a SplineMotion on this
        // object, an Animator on the parent of playerMainCamera, and a P006AnimatorStateMachine
        // behaviour on the horse's Animator.
        mHorseModel = WJUtils.FindGameObjectByName(gameObject, "Horse");
        mPrincessModel = WJUtils.FindGameObjectByName(gameObject, "princess");
        mSplineMotion = gameObject.GetComponent<SplineMotion>();
        mHorseAnimator = mHorseModel.GetComponent<Animator>();
        mPrincessAnimator = mPrincessModel.GetComponent<Animator>();
        mPivotCameraAnimator = playerMainCamera.transform.parent.gameObject.GetComponent<Animator>();

        mHorseAniStateMachine = mHorseAnimator.GetBehaviour<P006AnimatorStateMachine>();
        mHorseAniStateMachine.SetTrainerEntity(this);
        mHorseAniStateMachine.onAniCallBack += OnAniStateCallBack;

        mNextObstacleState = 1;
        mRecordLength = 0;
        mIsDangerous = false;
        mIsTrainingFinish = false;
        mPivotNormalizedTime = 0;
    }

    // Use this for initialization
    void Start()
    {
        // The princess is moved under the horse's SpecialNames child so that she follows the
        // horse's rig.
        mPrincessModel.transform.parent = WJUtils.FindGameObjectByNameInAllChildren(mHorseModel, "SpecialNames").transform;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter(Collider collider)
    {
        GameObject collisionGameObject = collider.gameObject;
        string gameObjectName = collisionGameObject.name;
        // Once an obstacle has failed, further obstacles are ignored until the entity passes a
        // RecordPoint.
        if (gameObjectName.StartsWith("Hurdle") && mFailureObstacle == null)
        {
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eHurdle);
            SetAnimatorParameter("Progress", mCurProgressState);
            if (mCurProgressState == 0)
            {
                Animator animator = collisionGameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    Common.PlaySoundEffect("P007:012");
                    animator.Play("Trigger");
                    mFailureObstacle = collisionGameObject;
                }
            }

        }
        else if (gameObjectName.StartsWith("Tabbing") && mFailureObstacle == null)
        {
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eTabbing);
            SetAnimatorParameter("Progress", mCurProgressState);
            if (mCurProgressState == 0)
            {
                Animator animator = collisionGameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    Common.PlaySoundEffect("P007:012");
                    animator.Play("Trigger");
                    mFailureObstacle = collisionGameObject;
                }
            }
        }
        else if (gameObjectName.StartsWith("Turn") && mFailureObstacle == null)
        {
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eCircle);
            SetAnimatorParameter("Progress", mCurProgressState);
            if (mCurProgressState == 0)
            {
                Animator animator = collisionGameObject.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.Play("Trigger");
                    mFailureObstacle = collisionGameObject;
                }
            }
        }
        else if (gameObjectName.StartsWith("RecordPoint") && mFailureObstacle == null)
        {
            // The checkpoint holds the length run so far on the spline and the normalized time of
            // the camera pivot's current layer-0 state.
            mRecordLength = mSplineMotion.GetHaveRanLength();
            mPivotNormalizedTime = mPivotCameraAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
        else if (gameObjectName.StartsWith("Dangerous"))
        {
            mIsDangerous = true;

            // 指定危险镜头
            mCurActionCamera = WJUtils.FindGameObjectByName(collisionGameObject.transform.parent.gameObject, "ActionCamera");

            // 指定特写的人物
            mCurProgressState = mNextObstacleState;
            // The first Animator found under the zone's parent is the close-up object, and it must
            // have both a SphereCollider and a BoxCollider. A progress of 0 enables only the box;
            // any other value enables only the sphere.
            GameObject closeUp = collisionGameObject.transform.parent.gameObject.GetComponentInChildren<Animator>().gameObject;
            if (mCurProgressState == 0)
            {
                closeUp.GetComponent<SphereCollider>().enabled = false;
                closeUp.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                closeUp.GetComponent<SphereCollider>().enabled = true;
                closeUp.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (gameObjectName.StartsWith("BeginActionCamera"))
        {
            // Both camera switches do nothing unless a Dangerous zone has picked an action camera.
            if (mCurActionCamera != null)
            {
                playerMainCamera.SetActive(false);
                mCurActionCamera.SetActive(true);
            }
        }
        else if (gameObjectName.StartsWith("EndActionCamera"))
        {
            // 切换镜头
            if (mCurActionCamera != null)
            {
                playerMainCamera.SetActive(true);
                mCurActionCamera.SetActive(false);
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        GameObject collisionGameObject = collider.gameObject;
        string gameObjectName = collisionGameObject.name;
        if (gameObjectName.StartsWith("Dangerous"))
        {
            // Leaving the zone clears its camera. If finishing was asked for while inside the
            // zone, it happens now.
            mIsDangerous = false;
            mCurActionCamera = null;
            if (mIsTrainingFinish)
            {
                TrainerEntityFinish();
            }
        }
        else if (gameObjectName.StartsWith("RecordPoint") && mFailureObstacle != null)
        {
            // Leaving a RecordPoint after a failure clears the failure obstacle, so obstacles are
            // handled again from here on.
            mFailureObstacle = null;
        }
    }

    protected void OnAniStateCallBack(P006AnimatorStateMachine.E_P006HorseAniType aniType, string animatorState)
    {
        // Every end callback resets TrainingType to eNone and Progress to eTrainingStart. Success
        // and failure set the next obstacle state to 1, and finish sets it to 0. eTrainingReadyEnd
        // changes nothing, but like every callback it is still forwarded below.
        if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingSuccessEnd)
        {
            SetNextObstacleState(1);
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eNone);
            SetAnimatorParameter("Progress", (int)P006HorseAnmationControl.E_AnimaotrProgressType.eTrainingStart);
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingFailureEnd)
        {
            SetNextObstacleState(1);
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eNone);
            SetAnimatorParameter("Progress", (int)P006HorseAnmationControl.E_AnimaotrProgressType.eTrainingStart);
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingFinishEnd)
        {
            SetNextObstacleState(0);
            SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eNone);
            SetAnimatorParameter("Progress", (int)P006HorseAnmationControl.E_AnimaotrProgressType.eTrainingStart);
        }
        else if (aniType == P006AnimatorStateMachine.E_P006HorseAniType.eTrainingReadyEnd)
        {
        }

        if (onAniCallBack != null)
        {
            onAniCallBack(aniType, animatorState);
        }
    }

    protected void TrainerEntityFinish()
    {
        // Switches both animators to the lodging end and stops the spline and the camera.
        SetAnimatorParameter("TrainingType", (int)P006HorseAnmationControl.E_SceneItemType.eLodging);
        SetAnimatorParameter("Progress", (int)P006HorseAnmationControl.E_AnimaotrProgressType.eTrainingEnd);
        SetSplineMotion(false);
    }

    public void SetAnimatorParameter(string key, int intValue)
    {
        mHorseAnimator.SetInteger(key, intValue);
        mPrincessAnimator.SetInteger(key, intValue);
    }

    public void SetAnimatorSpeed(float speed)
    {
        mHorseAnimator.speed = speed;
        mPrincessAnimator.speed = speed;
    }

    public void SetSplineMotion(bool isRun)
    {
        mSplineMotion.isRun = isRun;
        if (isRun)
        {
            // Running resumes the camera animation and tweens the spline speed with an InOutQuad
            // ease. Stopping sets both speeds to zero at once.
            mPivotCameraAnimator.speed = 1;
            mSplineMotion.ChangeSpeedTween(6f, 1.2f, null).SetEase(Ease.InOutQuad);
        }
        else
        {
            mPivotCameraAnimator.speed = 0;
            mSplineMotion.speed = 0;
        }
    }

    public void ResetCamaraRecordPoint()
    {
        // Replays aniMove on layer 0 from the saved normalized time, so the camera rewinds to the
        // same checkpoint as the spline.
        mPivotCameraAnimator.Play("aniMove", 0, mPivotNormalizedTime);
    }

    public void SetNextObstacleState(int intState)
    {
        mNextObstacleState = intState;
    }

    public bool IsDangerous
    {
        get
        {
            return mIsDangerous;
        }
    }

    public void SetTrainingFinish(bool value)
    {
        // Inside a Dangerous zone the finish is deferred; OnTriggerExit runs it when the entity
        // leaves the zone.
        mIsTrainingFinish = true;
        if (!mIsDangerous)
        {
            TrainerEntityFinish();
        }
    }

    public bool GetTrainingFinish()
    {
        return mIsTrainingFinish;
    }

    public void ResetRecord()
    {
        // Rewinds the spline to the checkpoint and returns the failed obstacle to aniIdle. The
        // failure obstacle itself stays set until the entity exits a RecordPoint, and the camera
        // is rewound separately by ResetCamaraRecordPoint.
        mSplineMotion.SetHaveRanLength(mRecordLength);
        if (mFailureObstacle != null)
        {

            Animator animator = mFailureObstacle.GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play("aniIdle");
            }
        }
    }


    public GameObject GetHorseModel()
    {
        return mHorseModel;
    }
}
