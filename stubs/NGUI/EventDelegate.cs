// Replacement of NGUI's EventDelegate for this project, written from the game's calls: a call to a
// method named on a target (the game adds `new EventDelegate(this, "OnClickPlay")` to a button's
// onClick list, with protected and private handlers too) or to a plain callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour mTarget;
    [SerializeField] private string mMethodName;
    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>
    /// Calls the callback, or the target's method of that name with no parameters. A destroyed
    /// target is skipped; a method that the target lacks is logged as an error.
    /// </summary>
    public void Execute()
    {
        if (mMethodName != null)
        {
            if (mTarget == null)
                return;
            if (mCallback == null)
            {
                MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
                if (method == null)
                {
                    Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
                    return;
                }
                mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
            }
        }
        if (mCallback != null)
            mCallback();
    }

    /// <summary>Runs each delegate of the list in order; ones added meanwhile run too.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null)
                list[i].Execute();
        }
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (; type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(name, flags, null, Type.EmptyTypes, null);
            if (method != null)
                return method;
        }
        return null;
    }
}
