/*
 * Counts down once per start, driven by frames. StartToTick resets the elapsed time and arms it.
 * Update adds Time.deltaTime and, at delayTime, calls the callback once and disarms.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{

    protected float delayTime;
    protected float durationTime;

    public bool IsStart;

    protected OnTimeUpEvent OnTimeUp;

    void Update()
    {
        if (IsStart)
        {
            durationTime += Time.deltaTime;
            if (durationTime >= delayTime)
            {
                if (OnTimeUp != null)
                {
                    OnTimeUp(this);
                    // This runs after the callback, so a StartToTick made inside the callback is
                    // undone. With no callback set, the timer stays armed and keeps checking each
                    // frame.
                    IsStart = false;
                }
            }
        }
    }

    public void StartToTick(OnTimeUpEvent timeUpCallBack, float delayTime = 10f)
    {
        this.durationTime = 0;
        this.delayTime = delayTime;
        OnTimeUp = timeUpCallBack;
        IsStart = true;
    }

    public delegate void OnTimeUpEvent(Timer timer);
}
