/*
 * Spins a ring of keys: each frame, unless the lock is open or rotation is disabled, the container
 * turns about its back axis at Speed degrees per second and every listed key moves to its follow
 * point and turns. Awake scales the children's local positions by CircleSize to set the ring's
 * radius, and KeysFly switches following to tweened moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class P008KeysContainer : MonoBehaviour
{
    private void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Runs once with the value set before Awake; with CircleSize 0.5, a child at local
            // (2,0,0) ends at (1,0,0).
            transform.GetChild(i).localPosition *= CircleSize;
        }
    }

    public bool mOpenLock = false;
    public List<P008Key> mKeys;
    public bool NeedTween;

    public float CircleSize = 0.5f;
    public float Speed = 25;
    public bool mRotateEnable = true;

    void Update()
    {
        if (!mOpenLock && mRotateEnable) Rotate();
    }

    public void Rotate()
    {
        transform.Rotate(Vector3.back * Time.deltaTime * Speed, Space.Self);
        // RemoveKey, KeysFly and ShowKeys read mKeys without this null check.
        if (mKeys != null)
        {
            for (int i = 0; i < mKeys.Count; i++)
            {
                mKeys[i].Follow(NeedTween);
                mKeys[i].Rotate();
            }
        }
    }

    public void RemoveKey(P008Key key)
    {
        if (mKeys.Contains(key))
        {
            mKeys.Remove(key);
        }
    }

    public void KeysFly(bool flyIn)
    {
        // From here on Follow tweens each key toward its moved follow point instead of snapping it
        // there.
        NeedTween = true;
        for (int i = 0; i < mKeys.Count; i++)
        {
            mKeys[i].Fly(flyIn);
        }
    }

    public void ShowKeys(bool Show)
    {
        for (int i = 0; i < mKeys.Count; i++)
        {
            mKeys[i].gameObject.SetActive(Show);
        }
    }
}
