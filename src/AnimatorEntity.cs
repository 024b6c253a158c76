using UnityEngine;

/// <summary>
/// Plays states by name on the character's Animator and raises OnAnimationCompleted once the state
/// started by the last PlayAnimation has played through playTimes times. The state is held after
/// that (a looping clip keeps looping), so a handler still sees it with IsPlaying.
/// </summary>
public class AnimatorEntity : MonoBehaviour
{
    public delegate void AnimationStateCompleted();
    public event AnimationStateCompleted OnAnimationCompleted;

    //角色的动画控制器
    [HideInInspector]
    public Animator mAnimator;

    protected string mCurAnimation = string.Empty;
    protected int mCurLayer;
    protected int mPlayTimes;
    protected bool mIsWaitCompleted;

    void Awake()
    {
        // The role's Animator sits on the role itself or on the model below it.
        mAnimator = GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Cross-fades to aniName over fadeLength (a share of the state's length) at the given speed.
    /// Returns false, and plays nothing, when the Animator has no such state, or when canOverplay is
    /// false and the state is already playing; callers hook OnAnimationCompleted only on true.
    /// </summary>
    public bool PlayAnimation(string aniName, float fadeLength = 0.1f, int playTimes = 1, float speed = 1f, bool canOverplay = true, int layer = 0)
    {
        if (mAnimator == null || !mAnimator.HasState(layer, Animator.StringToHash(aniName)))
        {
            return false;
        }
        if (!canOverplay && IsPlaying(aniName, layer))
        {
            return false;
        }
        mAnimator.speed = speed;
        mAnimator.CrossFade(aniName, fadeLength, layer, 0f);

        mCurAnimation = aniName;
        mCurLayer = layer;
        mPlayTimes = playTimes;
        mIsWaitCompleted = true;
        return true;
    }

    public bool IsPlaying(string aniName, int layer = 0)
    {
        return mAnimator != null && GameUtils.IsPlaying(mAnimator, aniName, layer);
    }

    void Update()
    {
        if (!mIsWaitCompleted)
        {
            return;
        }
        AnimatorStateInfo stateInfo = mAnimator.GetCurrentAnimatorStateInfo(mCurLayer);
        // normalizedTime counts whole plays in its integer part, so playTimes 2 waits for 2.0.
        if (stateInfo.IsName(mCurAnimation) && stateInfo.normalizedTime >= mPlayTimes)
        {
            // Cleared before the handlers run, so a handler may start the next state and wait again.
            mIsWaitCompleted = false;
            if (OnAnimationCompleted != null)
            {
                OnAnimationCompleted();
            }
        }
    }
}
