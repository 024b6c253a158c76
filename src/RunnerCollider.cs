/// <summary>
/// Turns a runner's trigger contacts into events for onRunnerColliderCallback, choosing the event
/// by the prefix of the other object's name and by the canTrigger flags, and tells the coins, props
/// and obstacles it reports to disappear. It also times three effects, shield, quick and devil:
/// each runs from its Set*Enable(true) call until its duration has passed in Update, then turns
/// itself off and reports its finish event. Pause and Resume stop and restart only those timers;
/// trigger handling keeps running. Contact with another runner collider is reported once per
/// overlap, and only when that runner is ahead on the z axis.
/// </summary>
public class RunnerCollider : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Receives every event with a string payload: the coin value for coins, "particle path|sound"
    /// for obstacles, and empty otherwise.
    /// </summary>
    public event RunnerEntity.RunnerColliderCallback onRunnerColliderCallback;
	/// <summary>
	/// All three start false, so the owner must enable them before coins, props or obstacles
	/// register; the finish line ignores them.
	/// </summary>
	public bool canTriggerProp = false ;
	public bool canTriggerCoin = false ;
	public bool canTriggerObstacle = false ;

    /// <summary>
    /// Cleared after a runner contact is reported, and set again when any HorseCollider_0 object
    /// leaves the trigger.
    /// </summary>
    protected bool canCheckOtherRunner = true;
    protected float mQuickPassedTime = 0;
    protected bool mQuickEnable = false;
    /// <summary>
    /// Effect lengths in seconds of scaled game time, counted from the latest Set*Enable call.
    /// </summary>
    public float quickDuration = 10;
	protected float mShieldPassedTime = 0 ;
	protected bool mShieldEnable = false ;
	public float shieldDuration = 10 ;
    protected float mDevilPassedTime = 0;
    protected bool mDevilEnable = false;
    public float devilDuration = 10;

    protected bool mIsPaused = false;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
        // While paused the timers keep their elapsed time and continue from it after Resume.
        if (mIsPaused)
        {
            return;
        }

		if ( mShieldEnable )
		{
			// Time.deltaTime is scaled, so a time scale of 0 also stops the timers.
			mShieldPassedTime += UnityEngine.Time.deltaTime ;
			if ( mShieldPassedTime >= shieldDuration )
			{
				// SetShieldEnable(false) zeroes the timer before the finish event is sent.
				// Example: with a duration of 10, the event fires in the first frame where the
				// total reaches 10.
				SetShieldEnable( false ) ;
				if ( onRunnerColliderCallback != null )
				{
					onRunnerColliderCallback( RunnerEntity.E_RunnerColliderEvent.eShieldFinish , string.Empty ) ;
				}
			}
		}

        if (mQuickEnable)
        {
            mQuickPassedTime += UnityEngine.Time.deltaTime;
            if (mQuickPassedTime >= quickDuration)
            {
                SetQuickEnable(false);
                if (onRunnerColliderCallback != null)
                {
                    onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eQuickFinish, string.Empty);
                }
            }
        }

        if (mDevilEnable)
        {
            mDevilPassedTime += UnityEngine.Time.deltaTime;
            if (mDevilPassedTime >= devilDuration)
            {
                SetDevilEnable(false);
                if (onRunnerColliderCallback != null)
                {
                    onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eDevilFinish, string.Empty);
                }
            }
        }
	}

	void OnTriggerEnter( UnityEngine.Collider collider )
	{
        // Without a subscriber nothing is handled, so touched objects do not disappear either.
        if (onRunnerColliderCallback == null)
            return;

        UnityEngine.GameObject collisionGameObj = collider.gameObject;
        string name = collisionGameObj.name;
        // Names are matched with StartsWith, and only the first matching branch in this order
        // counts.
        if (name.StartsWith("Coin") && canTriggerCoin)
        {
            RaceCoin raceCoin = collisionGameObj.GetComponent<RaceCoin>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eCoin, raceCoin.coinValue.ToString());
            raceCoin.Disappear();
        }
        else if (name.StartsWith("Power") && canTriggerProp)
        {
            RaceProp raceProp = collisionGameObj.GetComponent<RaceProp>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.ePower, string.Empty);
            raceProp.Disappear();
        }
        else if (name.StartsWith("SurfaceObstacle") && canTriggerObstacle)
        {
            RaceObstacle raceObs = collisionGameObj.GetComponent<RaceObstacle>();
            // Obstacles are told to disappear before the event is sent, props after it.
            raceObs.Disappear();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eSurfaceObstacle, raceObs.disappearParticlePath + "|" + raceObs.disappearSound);
        }
        else if (name.StartsWith("JumpObstacle") && canTriggerObstacle)
        {
            RaceObstacle raceObs = collisionGameObj.GetComponent<RaceObstacle>();
            raceObs.Disappear();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eJumpObstacle, raceObs.disappearParticlePath + "|" + raceObs.disappearSound);
        }
        else if (name.StartsWith("HighObstacle") && canTriggerObstacle)
        {
            RaceObstacle raceObs = collisionGameObj.GetComponent<RaceObstacle>();
            raceObs.Disappear();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eHighObstacle, raceObs.disappearParticlePath + "|" + raceObs.disappearSound);
        }
        else if (name.StartsWith("FinishLine"))
        {
            RaceObstacle raceObs = collisionGameObj.GetComponent<RaceObstacle>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eFinishLine, string.Empty);
        }
        else if (name.StartsWith("QuickProp") && canTriggerProp)
        {
            RaceProp raceProp = collisionGameObj.GetComponent<RaceProp>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eQuickProp, string.Empty);
            raceProp.Disappear();
        }
        else if (name.StartsWith("MagnetProp") && canTriggerProp)
        {
            RaceProp raceProp = collisionGameObj.GetComponent<RaceProp>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eMagnetProp, string.Empty);
            raceProp.Disappear();
        }
        else if (name.StartsWith("ShieldProp") && canTriggerProp)
        {
            RaceProp raceProp = collisionGameObj.GetComponent<RaceProp>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eShieldProp, string.Empty);
            raceProp.Disappear();
        }
        else if (name.StartsWith("DevilProp") && canTriggerProp)
        {
            RaceProp raceProp = collisionGameObj.GetComponent<RaceProp>();
            onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eDevilProp, string.Empty);
            raceProp.Disappear();
        }
        else if (name.StartsWith("HorseCollider_0") && canCheckOtherRunner)
        {
            // Only a runner further ahead on z is reported; one behind or level is ignored.
            if (collisionGameObj.transform.position.z > gameObject.transform.position.z)
            {
                canCheckOtherRunner = false;
                onRunnerColliderCallback(RunnerEntity.E_RunnerColliderEvent.eRunnerCollider, string.Empty);
            }
        }
	}

    void OnTriggerExit(UnityEngine.Collider collider)
    {
        UnityEngine.GameObject collisionGameObj = collider.gameObject;
        string name = collisionGameObj.name;
        // Any HorseCollider_0 leaving re-arms the check, not only the one that was reported.
        if (name.StartsWith("HorseCollider_0") && !canCheckOtherRunner)
        {
            canCheckOtherRunner = true;
        }
    }

    /// <summary>
    /// Every call, on or off, restarts the timer, so enabling an effect that is already active
    /// gives it its full duration again.
    /// </summary>
    public void SetQuickEnable(bool _enable)
    {
        mQuickEnable = _enable;
        mQuickPassedTime = 0;
    }

    public void SetShieldEnable(bool _enable )
    {
        mShieldEnable = _enable;
        mShieldPassedTime = 0;
    }

    public bool GetShieldEnable()
    {
        return mShieldEnable;
    }

    public bool GetDevilEnable()
    {
        return mDevilEnable;
    }

    public void SetDevilEnable(bool _enable)
    {
        mDevilEnable = _enable;
        mDevilPassedTime = 0;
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
