using UnityEngine;

/// <summary>
/// Base of the objects that redraw from outside state. Dirty only marks the object; the redraw,
/// OnDoRefresh, runs once at the end of the frame however often Dirty was called, and also once
/// after Start, since a new object starts dirty.
/// </summary>
public class DirtyObject : MonoBehaviour
{
    protected bool mIsDirty = true;

    public void Dirty()
    {
        mIsDirty = true;
    }

    void LateUpdate()
    {
        if (mIsDirty)
        {
            OnDoRefresh();
        }
    }

    /// <summary>
    /// Subclasses call the base first; it clears the mark, so a Dirty from inside the refresh asks
    /// for one more.
    /// </summary>
    protected virtual void OnDoRefresh()
    {
        mIsDirty = false;
    }
}
