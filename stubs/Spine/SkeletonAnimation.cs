// Stand-in of the Spine runtime's Unity player (namespace Spine.Unity): a renderer's animation
// player, so nothing is drawn. It keeps the animation name and loop flag that MainPage and
// MainScene set; no skeleton data is shipped, so there is nothing more to play.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;

        public string AnimationName { get; set; }
    }
}
