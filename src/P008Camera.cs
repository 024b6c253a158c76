/*
 * Plays the camera's numbered animations one after another and calls the caller's callback when
 * the animation just started completes.
 */
using UnityEngine;

public class P008Camera : MonoBehaviour
{
    protected AnimatorEntity mAnimatorEntity;
    protected AnimatorEntity.AnimationStateCompleted OnAnimationCompleted;
    protected int aniIndex = 1;

	void Awake()
    {
        mAnimatorEntity = gameObject.AddComponent<AnimatorEntity>();
        }

        public void GoToNextPoint(AnimatorEntity.AnimationStateCompleted callBack)
    {
        OnAnimationCompleted = callBack;
        // aniIndex starts at 1 and is advanced after use, so the first call plays
        // CameraAnimation01 and the second CameraAnimation02; after 9 the name becomes
        // CameraAnimation010.
        mAnimatorEntity.PlayAnimation("CameraAnimation0" + aniIndex++, 0.1f, 1, 1, true, 0);
        mAnimatorEntity.OnAnimationCompleted += mAnimatorEntityOnAnimationCompleted;
        }

        protected void mAnimatorEntityOnAnimationCompleted()
    {
        // Unsubscribing here means each GoToNextPoint call delivers its callback once.
        mAnimatorEntity.OnAnimationCompleted -= mAnimatorEntityOnAnimationCompleted;
        if (OnAnimationCompleted != null) OnAnimationCompleted();
    }
}
