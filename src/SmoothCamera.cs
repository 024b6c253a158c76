/*
 * Follows a target from behind and above, easing distance, height, yaw and look rotation. It
 * updates in LateUpdate so it reads the target's pose after the target moved that frame. Init
 * snaps the camera to the final pose and seeds the eased yaw and distance; without it the eased
 * distance starts at 0 and grows out from the target. The Advance fields multiply Time.deltaTime
 * into Lerp or Slerp factors, so larger values follow more tightly.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

[RequireComponent(typeof(Camera))]
public class SmoothCamera : MonoBehaviour
{
    //目标对象
    public GameObject target;
    //角度上升角度
    public float rise;

    //离目标的高度
    public float height = 8.0f;
    //离目标的距离
    public float distance = 12.0f;

    //缓动离高度
    public float heightAdvance = 1.0f;
    //缓动角度
    public float angleAdvance = 1.0f;
    //缓动距离
    public float distanceAdvance = 3.0f;
    //缓动注视角度
    public float lookAtQuaternionAdvance = 1.0f;

    //用于缓动时存储上一帧的角度
    protected float mLastRotateY = 0;
    //用于缓动时存储上一帧的距离
    protected float mLastDistance = 0;

	void LateUpdate()
    {
        if (!target)
            return;

        // Closes a frame-rate-dependent fraction of the gap each frame. With distanceAdvance 3 at
        // 60 fps, the factor is 0.05, so 5% of the gap is closed per frame.
        mLastDistance = Mathf.Lerp(mLastDistance, distance, Time.deltaTime * distanceAdvance);

        float selfHeight = target.transform.position.y + height;
        // The camera's current world height is eased toward target height plus height, then made
        // relative, so the gap is reapplied above the target's current position.
        selfHeight = Mathf.Lerp(transform.position.y, selfHeight, heightAdvance * Time.deltaTime);
        //计算相对高度
        selfHeight = selfHeight - target.transform.position.y;

        //读取目标角度
        float rotateY = target.transform.rotation.eulerAngles.y;
        // LerpAngle takes the shortest way around 0/360, so easing from 350 to 10 passes through 0
        // and not through 180.
        rotateY = Mathf.LerpAngle(mLastRotateY, rotateY, angleAdvance * Time.deltaTime);
        mLastRotateY = rotateY;

        //通过例如摄像机位置
        transform.position = target.transform.position + Vector3.up.normalized * selfHeight;
        // Backs off along the yaw-only forward direction, so the target's pitch and roll do not
        // move the camera.
        transform.position -= Quaternion.Euler(0, rotateY, 0) * Vector3.forward * mLastDistance;

        //注视目标
        Quaternion selfLookatQuaternion = Quaternion.LookRotation(target.transform.position - transform.position + Vector3.up.normalized * rise);
        // rise raises the look point above the target.
        transform.rotation = Quaternion.Slerp(transform.rotation, selfLookatQuaternion, lookAtQuaternionAdvance * Time.deltaTime);
	}

    /// <summary>
    /// 初始化摄像系统
    /// </summary>
    public void Init()
    {
        // Unlike LateUpdate, Init does not check target, so it must be set first.
        transform.position = target.transform.position + Vector3.up.normalized * height;
        transform.position -= Quaternion.Euler(0, target.transform.rotation.eulerAngles.y, 0) * Vector3.forward * distance;

        transform.rotation = Quaternion.LookRotation(target.transform.position - transform.position + Vector3.up.normalized * rise);

        mLastRotateY = target.transform.rotation.eulerAngles.y;
        mLastDistance = distance;
    }

}
