/*
 * Moves its GameObject along a Spline at a speed in spline-length units per second. Each Update it
 * turns the accumulated distance into a 0–1 spline parameter and applies that point's orientation
 * and position plus positionOffset. A non-looping run raises onCallback at the end and starts over
 * from 0 if anyone listens, and stops otherwise; a looping run wraps around. Speed and offset
 * change through DOTween tweens, and each new tween replaces the previous one of its kind.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class SplineMotion : MonoBehaviour
{

    //样条
    public Spline spline;
    //速度
    public float speed;
    //是否跑动
    public bool isRun;
    //是否循环
    public bool isLoop;

    //运动位置偏移量
    [HideInInspector]
    public Vector3 positionOffset = Vector3.zero;

    public delegate void SplineMotionCallback(SplineMotion splineMotion);
    public event SplineMotionCallback onCallback;

    //已跑动长度
    protected float mHaveRanLength = 0.0f;

    private void Awake()
    {
    }

    void Start()
    {
    }

    //////////////////////////////////////////////////////////////////////////
    //						Interactive Function
    //////////////////////////////////////////////////////////////////////////

    void Update()
    {
        if (isRun)
        {
            //路线跑动计算
            mHaveRanLength += speed * Time.deltaTime;
            // Normalizes the distance by spline length. For example, Length 100 with 230 run gives
            // 2.3, which becomes 0.3 when looping and 1 when not.
            float length = mHaveRanLength / spline.Length;
            float modeLength = 0.0f;
            if (!isLoop)
            {
                modeLength = Mathf.Clamp(length, 0, 1);
            }
            else
            {
                float wholeLength = Mathf.Floor(length);
                modeLength = length - wholeLength;
            }

            //更新朝向
            transform.rotation = spline.GetOrientationOnSpline(modeLength);
            //更新位置
            Vector3 position = spline.GetPositionOnSpline(modeLength);
            transform.position = position + positionOffset;

            // With a listener, isRun stays true and the distance resets to 0, so the runner starts
            // the spline again next frame. Without a listener, it stops.
            if (!isLoop && length >= 1)
            {
                if (null != onCallback)
                {
                    onCallback(this);
                }
                else
                {
                    isRun = false;
                }
                mHaveRanLength = 0;
            }
        }
    }

    /// <summary>
    /// Clears progress and stops motion; speed and positionOffset are kept.
    /// </summary>
    public void Reset()
    {
        mHaveRanLength = 0;
        isRun = false;
    }

    #region Get Set

    //获取已跑动长度
    public float GetHaveRanLength()
    {
        return mHaveRanLength;
    }

    //设置已跑动长度
    public void SetHaveRanLength(float length)
    {
        mHaveRanLength = length;
    }
    #endregion

    //////////////////////////////////////////////////////////////////////////
    //						Interface DoTween
    //////////////////////////////////////////////////////////////////////////

    //改变跑动速度DoTween
    public Tween ChangeSpeedTween(float targetSpeed, float duration, TweenCallback action)
    {
        // Kills the previous speed tween by id, so the latest call wins and the killed tween's
        // completion action is skipped.
        DOTween.Kill(gameObject.name + "ChangeSpeedTween");
        Tween result = DOTween.To(() => speed, (_speed) => speed = _speed, targetSpeed, duration);
        result.OnComplete(action);
        result.SetId(gameObject.name + "ChangeSpeedTween");
        return result;
    }

    //改变位置偏移量动画
    public Tween ChangePositionOffsetTween(Vector3 targetPositionOffset, float duration)
    {
        DOTween.Kill(gameObject.name + "ChangePositionOffsetTween");
        // The offset is added in world space after the spline position, not along the spline's
        // sideways direction.
        Tween result = DOTween.To(() => positionOffset, (offset) => positionOffset = offset, targetPositionOffset, duration);
        result.SetId(gameObject.name + "ChangePositionOffsetTween");
        return result;
    }
}
