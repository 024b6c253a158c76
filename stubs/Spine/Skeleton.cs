// Stand-in of the Spine runtime (namespace Spine): a renderer's skeleton. Nothing is drawn; it keeps
// the tint that the game sets (FingerTipWithAnimator shows and hides its finger through the alpha).
namespace Spine
{
    public class Skeleton
    {
        public float a = 1f;
    }
}
