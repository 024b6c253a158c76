// Replacement of Unity Standard Assets' AutoCam (namespace UnityStandardAssets.Cameras): a camera
// rig that follows its target on the frame loop. Each frame after the target has moved, the rig
// eases toward the target's position and turns toward its heading; with no target it stays put.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        // Fractions of the remaining gap closed per second.
        const float MoveSpeed = 3f;
        const float TurnSpeed = 1f;

        Transform mTarget;

        public void SetTarget(Transform target)
        {
            mTarget = target;
        }

        void LateUpdate()
        {
            if (mTarget == null)
                return;
            transform.position = Vector3.Lerp(transform.position, mTarget.position, Time.deltaTime * MoveSpeed);
            transform.rotation = Quaternion.Slerp(transform.rotation, mTarget.rotation, Time.deltaTime * TurnSpeed);
        }
    }
}
