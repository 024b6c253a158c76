using UnityEngine;

public class CountdownAnimationReceiver : MonoBehaviour
{
    public event ED_Void onCountdownFinish;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlaySound()
    {
    }

    /// <summary>
    /// Called from an animation event at the end of the countdown.
    /// </summary>
    public void OnFinish()
    {
        if (onCountdownFinish != null)
        {
            onCountdownFinish();
        }
    }
}
