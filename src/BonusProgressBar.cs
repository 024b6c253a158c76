/*
 * Wraps an NGUI progress bar with a tweened fill and an optional thumb particle effect.
 * IncreaseValue adds to a target clamped to 0 through 1 and tweens the bar to it, raising
 * changeFinish when the tween ends. SetCurProgressBarValue sets the bar at once and leaves that
 * target alone.
 */
using UnityEngine;
using DG.Tweening;

public class BonusProgressBar : MonoBehaviour
{
	private ParticleSystem mThumbParticle;
	private UIProgressBar mProgressBar;

	/// <summary>
	/// Target used by IncreaseValue, kept apart from the shown bar. For example, after
	/// SetCurProgressBarValue(1), a call to IncreaseValue(1) makes the target 1, which equals the
	/// bar, so no tween runs and changeFinish is not raised.
	/// </summary>
	private float mWillProgressValue;

	public ED_Void changeFinish;

	private void Awake()
	{
		GameObject particleObject = WJUtils.FindGameObjectByName (this.gameObject, "ThumbParticle");
		if (particleObject != null) {
			mThumbParticle = particleObject.GetComponent<ParticleSystem>();		
		}
		mProgressBar = this.gameObject.GetComponent<UIProgressBar> ();
		mProgressBar.value = 0;
		
		mWillProgressValue = 0;
	}

	private void Start()
	{

	}

	private void Update()
	{
		
	}

	protected void PlayEffect()
	{
		if (mThumbParticle != null) {
			mThumbParticle.Play ();
		}
	}
	protected void StopEffect() 
	{
		if (mThumbParticle != null) {
			mThumbParticle.Stop ();
		}
	}

	public void ChangeValueTo(float newValue)
	{
		PlayEffect ();
		// A 0.3 s ease-out tween. The particle plays while it runs and is stopped on completion,
		// before listeners are told.
		Tween t = DOTween.To(()=> mProgressBar.value, x=> mProgressBar.value = x, newValue, 0.3f);
		t.SetEase (Ease.OutExpo);
		t.OnComplete (delegate() {
			this.StopEffect();
			if(changeFinish != null)
			{
				changeFinish();
			}
		});
	}

	public void IncreaseValue(float increase) 
	{
		mWillProgressValue += increase;
		mWillProgressValue = Mathf.Clamp (mWillProgressValue, 0, 1f);
		if (mProgressBar.value == mWillProgressValue) {
			return;
		}
		ChangeValueTo (mWillProgressValue);
	}
	public float GetCurProgressBarValue()
	{
		return mProgressBar.value;
	}

	public void SetCurProgressBarValue(float curValue)
	{
		mProgressBar.value = curValue;
	}

	/// <summary>
	/// Clears both the bar and the target, so the next increase starts from zero.
	/// </summary>
	public void ResetProgressBar()
	{
		mProgressBar.value = 0;
		mWillProgressValue = 0;
	}
}
