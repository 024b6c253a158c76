/*
 * Runs a two-second timer that advances only while enabled and raises OnPerfumeFinish once when
 * time runs out.
 */
using UnityEngine;


public class P003Perfume : MonoBehaviour
{
    public delegate void PerfumeFinish(P003Perfume perfume);
    public event PerfumeFinish OnPerfumeFinish;
    public float mProgress;
    private bool mIsRuning;
    private float mDirection;
    private bool mFinished;
    private float MaxDirection = 2;

    void Update()
    {
        if (mIsRuning)
        {
            mDirection += Time.deltaTime;
            mProgress = mDirection / MaxDirection;
            // At 2.01 seconds progress reads about 1.005 and keeps rising. If nobody is subscribed
            // then, mFinished stays false, so a later subscriber still gets the event.
            if (mDirection > MaxDirection && (OnPerfumeFinish != null && !this.mFinished))
            {
                this.mFinished = true;
                OnPerfumeFinish(this);
            }
        }
    }
    public void SetPerfumeEnable(bool isEnable)
    {
        mIsRuning = isEnable;
    }
}
