/*
 * Acts as a time-limited coin magnet. While the component is enabled and not paused, every object
 * whose name starts with Coin inside the trigger is sent flying toward this object. After
 * magnetDuration seconds of unpaused time, the magnet disables itself and raises eMagnetFinish
 * with an empty string. SetMagnetEnable restarts the timer, and Pause or Resume freeze the
 * countdown without turning the magnet off.
 */
using UnityEngine;

public class MagnetDistrictCollider : MonoBehaviour
{
    public float magnetDuration = 10.0f;
    public event RunnerEntity.RunnerColliderCallback onRunnerColliderCallback;
    protected float mPassedTime = 0.0f;
    protected bool mIsPaused = false;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (mIsPaused)
        {
            return;
        }
        if (enabled)
        {
            //Update magnet duration time
            mPassedTime += Time.deltaTime;
            // With the default of 10 seconds, the magnet ends on the first frame where the
            // accumulated time reaches 10.
            if (mPassedTime >= magnetDuration)
            {
                SetMagnetEnable(false);
                if (onRunnerColliderCallback != null)
                {
                    onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eMagnetFinish, string.Empty);
                }
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Unity still delivers trigger messages to a disabled component, so the enabled flag is
        // what stops collection after the magnet ends.
        if (enabled)
        {
            GameObject gameObjectCollider = collider.gameObject;

            if (gameObjectCollider.name.StartsWith("Coin"))
            {
                RaceCoin raceCoin = gameObjectCollider.GetComponent<RaceCoin>();

                CollectCoin(raceCoin);
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (enabled)
        {
            GameObject gameObjectCollider = collider.gameObject;

            if (gameObjectCollider.name.StartsWith("Coin"))
            {
                RaceCoin raceCoin = gameObjectCollider.GetComponent<RaceCoin>();

                CollectCoin(raceCoin);
            }
        }
    }

    protected void CollectCoin(RaceCoin raceCoin)
    {
        // Only a coin without a target is sent, so repeated OnTriggerStay calls do not restart a
        // flight that is already under way.
        if (raceCoin.targetTransform == null)
        {
            raceCoin.FlyTo(gameObject.transform);
        }
    }

    public void SetMagnetEnable(bool _enable)
    {
        enabled = _enable;
        // The timer is reset both when enabling and when disabling, so the next activation always
        // gets the full duration.
        mPassedTime = 0.0f;
    }

    public void Pause()
    {
        mIsPaused = true;
    }

    public void Resume()
    {
        mIsPaused = false;
    }
}
