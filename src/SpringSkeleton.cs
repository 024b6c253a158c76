using System.Collections.Generic;
using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// Spring bones for hair, tails and skirts: every bone below this object that has a child
    /// trails its animated pose. After the animation has posed the bones, each bone's tip is a
    /// point pulled toward its animated place, slowed by damping and pulled down by gravity, and
    /// the bone is turned to point at it. DynamicRatio blends the animated pose (0) with the
    /// simulated one (1).
    /// </summary>
    public class SpringSkeleton : MonoBehaviour
    {
        //动态比例：0 完全跟随动画，1 完全弹簧
        public float DynamicRatio = 1f;

        // Share of the way to the animated tip that the spring pulls each frame.
        protected float mStiffness = 0.1f;
        // Share of the velocity lost each frame.
        protected float mDamping = 0.2f;
        // Gravity for a model at world scale 1, in units per second squared.
        protected Vector3 mGravity = new Vector3(0f, -9.8f, 0f);
        protected float mScale = 1f;

        protected class SpringBone
        {
            public Transform bone;
            public Transform child;
            public Quaternion restLocalRotation;
            public Vector3 tip;
            public Vector3 prevTip;
        }

        protected List<SpringBone> mBones;

        void Awake()
        {
            mBones = new List<SpringBone>();
            // Parents come before their children, so a bone's place is final before its children
            // are moved.
            foreach (Transform bone in GetComponentsInChildren<Transform>())
            {
                if (bone == transform || bone.childCount == 0)
                {
                    continue;
                }
                SpringBone springBone = new SpringBone();
                springBone.bone = bone;
                springBone.child = bone.GetChild(0);
                springBone.restLocalRotation = bone.localRotation;
                mBones.Add(springBone);
            }
            ResetBones();
        }

        /// <summary>
        /// Switches the springs on or off; either way the bones go back to their rest pose and
        /// the tips start again from there, so nothing jumps.
        /// </summary>
        public void SetEnable(bool enable)
        {
            enabled = enable;
            ResetBones();
        }

        /// <summary>
        /// The world scale of the character, so that a model shown small falls as far as a full
        /// size one in proportion.
        /// </summary>
        public void SetScale(float scale)
        {
            mScale = scale;
        }

        protected void ResetBones()
        {
            for (int i = 0; i < mBones.Count; i++)
            {
                mBones[i].bone.localRotation = mBones[i].restLocalRotation;
                mBones[i].tip = mBones[i].child.position;
                mBones[i].prevTip = mBones[i].tip;
            }
        }

        void Update()
        {
            // Bones that the animation does not move go back to rest before it poses the others,
            // so the spring turns of one frame do not pile up.
            for (int i = 0; i < mBones.Count; i++)
            {
                mBones[i].bone.localRotation = mBones[i].restLocalRotation;
            }
        }

        void LateUpdate()
        {
            float deltaTime = Time.deltaTime;
            for (int i = 0; i < mBones.Count; i++)
            {
                SpringBone springBone = mBones[i];
                Vector3 origin = springBone.bone.position;
                Vector3 animatedTip = springBone.child.position;
                Vector3 velocity = (springBone.tip - springBone.prevTip) * (1f - mDamping);
                springBone.prevTip = springBone.tip;
                Vector3 tip = springBone.tip + velocity + (animatedTip - springBone.tip) * mStiffness
                    + mGravity * (mScale * deltaTime * deltaTime);
                // The bone keeps its length.
                Vector3 animatedDir = animatedTip - origin;
                Vector3 dir = tip - origin;
                if (dir.magnitude > 0f)
                {
                    tip = origin + dir.normalized * animatedDir.magnitude;
                }
                springBone.tip = tip;
                Quaternion turn = Quaternion.FromToRotation(animatedDir, tip - origin);
                springBone.bone.rotation = Quaternion.Slerp(springBone.bone.rotation, turn * springBone.bone.rotation, DynamicRatio);
            }
        }
    }
}
