/*
 * Plays the sound stored under soundKey once after intervalTime seconds while enabled, then stops
 * itself. Setting isEnable to true again restarts the count from zero.
 */
using UnityEngine;

public class RandomIdleController : MonoBehaviour
{
	public ED_Void OnTrigger;
	bool isRun;
	float currentTime;
	public float intervalTime = 10f;
	public string soundKey = string.Empty;

	public bool isEnable
	{
		get
		{
			return isRun;
		}

		set
		{
			currentTime = 0f;
			isRun = value;
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
		if (isRun)
		{
			if (currentTime >= intervalTime)
			{
				isEnable = false;
				Common.PlaySoundEffect(soundKey);
				if (OnTrigger != null)
					OnTrigger();
			}
			currentTime += Time.deltaTime;
		}
	}
}
