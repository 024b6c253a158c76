/*
 * A tray docked to the bottom edge that holds draggable items, a progress bar and a hint finger.
 * Awake gives each child of "ControlRoot" a DragObject with its collider off and passes its begin,
 * end, moving and go-back events on to this class's events, returning false when nothing listens.
 * MoveIn slides the tray in and then enables the item colliders. MoveOut disables them first and
 * then slides out, so items can be picked only while the tray is shown. SetFingerTipEnable loops a
 * finger animation toward mTargetFingerPosObj, and the progress methods set the bar or tween it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TrayContainer : MonoBehaviour
{
    public GameObject mControlRoot;
    public GameObject mBgRoot;

    public bool mIsFinish = false;

    private KeepSideWidget mSideWidget;
    private List<GameObject> mControlItems;
    private GameObject mFingerTip;
    public GameObject mTargetFingerPosObj;
    private Vector3 mFingerOriginPos = Vector3.zero;//手指的初始位置

    private UIProgressBar mProgressBar;

    private float mWillProgressValue;


    #region 定义事件
    public event DragObject.EventTouchBegin OnTouchBegin;
    public event DragObject.EventTouchEnd OnTouchEnd;
    public event DragObject.EventMoving OnMoving;
    public event DragObject.EventGoBack OnGoBack;
    #endregion

    void Awake()
    {
        mControlRoot = WJUtils.FindGameObjectByName(gameObject, "ControlRoot");
        mBgRoot = WJUtils.FindGameObjectByName(gameObject, "BgRoot");

        mIsFinish = false;

        mSideWidget = gameObject.AddComponent<KeepSideWidget>();
        mSideWidget.PlaceToSide(UIAnchor.Side.Bottom, false);

        mControlItems = new List<GameObject>();
        Transform subTrans = mControlRoot.transform;

        foreach (Transform trans in subTrans)
        {
            mControlItems.Add(trans.gameObject);
            DragObject subDO = trans.gameObject.AddComponent<DragObject>();
            // Colliders start off, and MoveIn turns them on once the tray has arrived.
            subDO.GetComponent<Collider>().enabled = false;
            subDO.IsSmoothMove = true;
            subDO.NoTouchEffect = true;
            subDO.OnTouchBegin += OnTrayContainerTouchBegin;
            subDO.OnTouchEnd += OnTrayContainerTouchEnd;
            subDO.OnMoving += OnTrayContainerMoving;
            subDO.OnGoBack += OnTrayContainerGoback;
        }

        // The true argument also finds a bar that is currently inactive.
        mProgressBar = GetComponentInChildren<UIProgressBar>(true);

        mFingerTip = WJUtils.FindGameObjectByName(mBgRoot, "finger");
        if (mFingerTip != null)
        {
            mFingerTip.SetActive(false);
            // The start position is kept so the finger can be put back after each pass.
            mFingerOriginPos = mFingerTip.transform.position;//保留初始位置
        }

    }

    protected bool OnTrayContainerTouchBegin(DragObject sender)
    {
        if (OnTouchBegin != null)
        {
            return OnTouchBegin(sender);
        }

        return false;
    }

    protected bool OnTrayContainerTouchEnd(DragObject sender)
    {
        if (OnTouchEnd != null)
        {
            return OnTouchEnd(sender);
        }

        return false;
    }

    protected bool OnTrayContainerMoving(DragObject sender, Vector2 delta)
    {
        if (OnMoving != null)
        {
            return OnMoving(sender, delta);
        }

        return false;
    }

    protected bool OnTrayContainerGoback(DragObject sender)
    {
        if (OnGoBack != null)
        {
            return OnGoBack(sender);
        }

        return false;
    }


    public void SetColliderEnable(bool isEnable)
    {

        Transform subTrans = mControlRoot.transform;
        foreach (Transform trans in subTrans)
        {
            DragObject subDO = trans.gameObject.GetComponent<DragObject>();
            if (subDO != null)
            {
                subDO.GetComponent<Collider>().enabled = isEnable;
            }
        }
    }


    public void MoveIn(ED_Void callback = null, float delay = 0.0f)
    {
        // Slides over 0.5 s after the given delay, and runs the callback only after the colliders
        // are on.
        mSideWidget.MoveIn(0.5f, Ease.InOutBack, (KeepSideWidget sender) =>
          {
              SetColliderEnable(true);
              if (callback != null)
              {
                  callback();
              }

          }, delay);
    }

    public void MoveOut(ED_Void callback = null, float delay = 0.0f)
    {
        // Disabled before the slide starts, so nothing can be grabbed mid-move.
        SetColliderEnable(false);
        mSideWidget.MoveOut(0.5f, Ease.InOutBack, (KeepSideWidget sender) =>
        {
            if (callback != null)
            {
                callback();
            }
        }, delay);
    }

    /// <summary>
    /// 手指提示动画，循环播放
    /// </summary>
    /// <param name="isEnable"></param>
    /// <param name="intervaltime">隔多长时间执行手指动画，传入0 是一遍一遍重复执行动画，没有间断</param>
    public void SetFingerTipEnable(bool isEnable, float intervaltime = 5f)
    {
        if (mFingerTip == null)
        {
            return;
        }

        if (isEnable)
        {
            mFingerTip.SetActive(false);
            Vector3 targetPos = Vector3.zero;
            mFingerOriginPos = mFingerTip.transform.position;
            // The target's world position goes through the main camera to screen space and then
            // through the UI camera back to world space. Its z is replaced with the finger's own
            // depth.
            targetPos = Camera.main.WorldToScreenPoint(mTargetFingerPosObj.transform.position);
            targetPos = UICamera.mainCamera.ScreenToWorldPoint(targetPos);
            targetPos.z = mFingerOriginPos.z;

            // Killing by the finger id stops any earlier loop before a new one is built.
            DOTween.Kill(mFingerTip);
            // Each cycle waits intervaltime, then makes three passes of show, a 2.5 s move, hide
            // and snap back, and a 0.3 s pause. It repeats forever, so with the default 5 s one
            // cycle lasts 5 + 3 × 2.8 = 13.4 s.
            Sequence subSeq = DOTween.Sequence();
            subSeq.AppendInterval(intervaltime);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
                // The origin is re-read when the finger appears, so each pass returns to where it
                // stood at that moment.
                mFingerOriginPos = mFingerTip.transform.position;
            });
            subSeq.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            subSeq.AppendInterval(0.3f);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });
            subSeq.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            subSeq.AppendInterval(0.3f);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(true);
            });
            subSeq.Append(mFingerTip.transform.DOMove(targetPos, 2.5f)).SetEase(Ease.InOutSine);
            subSeq.AppendCallback(() =>
            {
                mFingerTip.SetActive(false);
                mFingerTip.transform.position = mFingerOriginPos;
            });
            subSeq.AppendInterval(0.3f);
            subSeq.SetLoops(-1);
            subSeq.SetId(mFingerTip);

        }
        else
        {
            // Hides the finger, stops the loop by id and puts the finger back at the last recorded
            // origin.
            mFingerTip.SetActive(false);
            DOTween.Kill(mFingerTip);
            mFingerTip.transform.position = mFingerOriginPos;
        }
    }

    #region 读取进度条
    public float GetProgress()
    {
        // Returns the bar's current value, which may be partway through an IncreaseValue tween.
        return mProgressBar.value;
    }
    #endregion

    #region 改变进度值
    public void ChangeValueTo(float newValue)
    {
        // Setting the target too makes later IncreaseValue calls add to this value and not to an
        // older target.
        mWillProgressValue = newValue;
        mProgressBar.value = newValue;
    }
    #endregion

    #region 慢慢增长
    public void IncreaseValue(float increase)
    {
        // Each increase is added to the value the bar is heading for, which it reaches over 0.3 s.
        mWillProgressValue += increase;
        // Killing the running tween lets a new one start from the current value toward the summed
        // target. For example, a bar at 0.2 given two quick +0.1 calls ends at 0.4.
        DOTween.Kill(mProgressBar);
        DOTween.To(() => mProgressBar.value, (float value) => mProgressBar.value = value, mWillProgressValue, 0.3f).SetId(mProgressBar);
    }
    #endregion

}
