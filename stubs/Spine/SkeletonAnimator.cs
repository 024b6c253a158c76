// Stand-in of the Spine runtime's Unity player driven by an Animator (namespace Spine.Unity):
// nothing is drawn; its skeleton keeps the tint that FingerTipWithAnimator sets.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimator : MonoBehaviour
    {
        readonly Skeleton mSkeleton = new Skeleton();

        public Skeleton skeleton { get { return mSkeleton; } }
    }
}
