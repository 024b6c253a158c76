/*
 * Lets a runner react on its own to obstacles that enter this object's trigger collider. A
 * SurfaceObstacle or JumpObstacle ahead of the runner arms a jump, and OnTriggerStay fires that
 * jump once the gap falls under 12 units. A HighObstacle ahead makes the runner change lane at
 * once. In newbie-tutorial mode each action is raised through onIntelligentTip with a direction,
 * instead of being done on the runner. Init must be called first; until then OnTriggerEnter
 * ignores every contact.
 */
using UnityEngine;

/// <summary>
/// Some small intelligents, port guide.
/// </summary>
public class IntelligentModule : MonoBehaviour
{
    /// <summary>
    /// Listeners receive the runner and the control direction the player should press: eUp for a
    /// jump, eRight or eLeft for a lane change.
    /// </summary>
    public delegate void IntelligentTip(RunnerEntity runnerEntity, RaceController.E_ControllerType tipDirection);

    public event IntelligentTip onIntelligentTip;

    protected RunnerEntity mRunnerEntity;
    /// <summary>
    /// Armed in OnTriggerEnter and cleared as soon as a jump fires, so each arming yields a single
    /// jump even though OnTriggerStay runs on every physics step.
    /// </summary>
    protected bool mCheckJump;

    // Use this for initialization
    void Awake()
    {

    }
    
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        // Without a runner nothing is armed, which also keeps OnTriggerStay from reaching Jump on
        // a null runner.
        if (mRunnerEntity == null)
        {
            return;
        }

        GameObject collisionGameObject = collider.gameObject;

        string gameObjectName = collisionGameObject.name;

        if (gameObjectName.StartsWith("SurfaceObstacle"))
        {
            // Only obstacles with a larger z than this object count, so an obstacle that has
            // already been passed does nothing.
            if (collisionGameObject.transform.position.z > gameObject.transform.position.z)
            {
                mCheckJump = true;
            }
        }
        else if (gameObjectName.StartsWith("JumpObstacle"))
        {
            if (collisionGameObject.transform.position.z > gameObject.transform.position.z)
            {
                mCheckJump = true;
            }
        }
        else if (gameObjectName.StartsWith("HighObstacle"))
        {
            if (collisionGameObject.transform.position.z > gameObject.transform.position.z)
            {
                Detour();
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (mCheckJump == true)
        {

            GameObject collisionGameObject = collider.gameObject;

            string gameObjectName = collisionGameObject.name;

            if (gameObjectName.StartsWith("SurfaceObstacle"))
            {
                // The jump waits until the obstacle is close. For example, an obstacle at z 30 and
                // the runner at z 20 give a gap of 10, which is under 12, so the flag clears and
                // the jump happens.
                if (collisionGameObject.transform.position.z - gameObject.transform.position.z < 12)
                {
                    mCheckJump = false;
                    Jump();
                }
            }
            else if (gameObjectName.StartsWith("JumpObstacle"))
            {
                if (collisionGameObject.transform.position.z - gameObject.transform.position.z < 12)
                {
                    mCheckJump = false;
                    Jump();
                }
            }
        }
    }

    protected void Jump()
    {
        // In the tutorial the runner does not jump by itself; the tip tells the player to press
        // up.
        if (mRunnerEntity.isNewbieTutorial)
        {
            if (onIntelligentTip != null)
            {
                onIntelligentTip(mRunnerEntity, RaceController.E_ControllerType.eUp);
            }
        }
        else
        {
            mRunnerEntity.Jump();
        }
    }

    protected void Detour()
    {
        // Lanes are treated as indices 0 to 2, and a right move is tried first. From lane 0, 0+1
        // gives 1, so the runner turns right. From lane 2, Min(3, 2) stays at 2, so the code falls
        // back to lane 1 and turns left.
        int curSplinePathIndex = mRunnerEntity.GetCurSplinePathIndex();

        int newSpildPathIndex = curSplinePathIndex;
        newSpildPathIndex = curSplinePathIndex + 1;
        newSpildPathIndex = Mathf.Min(newSpildPathIndex, 2);
        if (newSpildPathIndex != curSplinePathIndex)
        {
            DetourRight(newSpildPathIndex);
        }
        else
        {
            newSpildPathIndex = curSplinePathIndex - 1;
            newSpildPathIndex = Mathf.Max(newSpildPathIndex, 0);
            DetourLeft(newSpildPathIndex);
        }
    }

    protected void DetourRight(int newSplinePathIndex)
    {
        if (mRunnerEntity.isNewbieTutorial)
        {
            if (onIntelligentTip != null)
            {
                onIntelligentTip(mRunnerEntity, RaceController.E_ControllerType.eRight);
            }
        }
        else
        {
            mRunnerEntity.TurnRight();
        }
    }

    protected void DetourLeft(int newSplinePathIndex)
    {
        if (mRunnerEntity.isNewbieTutorial)
        {
            if (onIntelligentTip != null)
            {
                onIntelligentTip(mRunnerEntity, RaceController.E_ControllerType.eLeft);
            }
        }
        else
        {
            mRunnerEntity.TurnLeft();
        }
    }

    public void Init(RunnerEntity runnerEntity)
    {
        mRunnerEntity = runnerEntity;
    }
}
