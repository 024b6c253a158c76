/*
 * Flashes a Spine skeleton on a timer while enabled: hidden for intervalTime seconds, shown for
 * durationTime seconds, then repeating, while Play separately drives the Animator.
 */
using UnityEngine;
using Spine.Unity;

public class FingerTipWithAnimator : MonoBehaviour
{
	bool tipRun;
	SkeletonAnimator mTipFinger;
	public bool EnableTip
	{
		get { return tipRun; }
		set
		{
			currentTime = 0;
			tipRun = value;
			// Hide on disable, because Update stops changing alpha once tipRun is false.
			if (!value)
				mTipFinger.skeleton.a = 0f;
		}
	}

	private Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void Start()
	{
		mTipFinger = gameObject.GetComponent<SkeletonAnimator>();
		mTipFinger.skeleton.a = 0;
	}

	public float intervalTime = 6;
	public float durationTime = 6;
	float currentTime;
	void Update()
	{
		if (tipRun)
		{
			if (currentTime >= intervalTime)
			{
				// With the defaults of 6 and 6, alpha is 1 from 6 s until 12 s, then returns to 0
				// and the timer restarts.
				if (currentTime >= (intervalTime + durationTime))
				{
					currentTime = 0;
					mTipFinger.skeleton.a = 0f;
				}
				else
				{
					mTipFinger.skeleton.a = 1f;
				}
			}
			currentTime += Time.deltaTime;
		}
	}

	public void Play(string aniName)
	{
		animator.Play(aniName);
	}
}
