// Replacement of NGUI's UIProgressBar for this project, written from the game's calls: a bar whose
// value runs from 0 to 1; each change of the value runs the onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue)
                return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}
