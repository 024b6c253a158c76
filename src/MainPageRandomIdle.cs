/*
 * Plays a random animation from AnimationsArray after intervalTime seconds of idling. It uses an
 * AnimatorEntity that it adds in Start. When that animation completes, it goes back to a looping
 * idle and restarts the timer.
 */
using UnityEngine;

/// <summary>
/// 主页随机动画
/// </summary>
public class MainPageRandomIdle : MonoBehaviour
{
	public ED_Void OnTrigger;
	public string[] AnimationsArray;
	[HideInInspector]
	public AnimatorEntity aniControllor;
	string aniName;
	bool isRun;
	float currentTime;
	public float intervalTime = 10f;

	/// <summary>
	/// 开启Idle
	/// </summary>
	public bool isEnable{
		get
		{
			return isRun;
		}
		
		set
		{
			// Every change of isEnable resets the elapsed time to zero.
			currentTime = 0;
			isRun = value;
		}
	}
	
	void Start (){
		//主页动画控制器
		aniControllor = gameObject.AddComponent<AnimatorEntity>();
		isEnable = true;
	}
	
	void Update (){
		if (isRun)
		{
			if (currentTime >= intervalTime)
			{
				// Disabling first stops the countdown. If PlayAnimation returns false, no
				// completion handler is attached and the timer stays stopped.
				isEnable = false;
				OnTriggerSelf();
				if (OnTrigger != null)
					OnTrigger();
			}
			currentTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// 触发动画
	/// </summary>
	protected void OnTriggerSelf()
	{
		if (AnimationsArray.Length > 0)
		{
			aniName = AnimationsArray[UnityEngine.Random.Range(0, AnimationsArray.Length)];
			if (aniControllor.PlayAnimation(aniName))
			{
				aniControllor.OnAnimationCompleted += GobackIdle;
			}
		}
	}

	/// <summary>
	/// 回到Idle动画
	/// </summary>
	protected void GobackIdle()
	{
		// The handler is removed here so it runs once for each triggered animation.
		aniControllor.OnAnimationCompleted -= GobackIdle;
		aniControllor.PlayAnimation("aniIdle", 0.1f, 1,
		                   1, true);
		isEnable = true;
	}
}
