using UnityEngine;

/// <summary>
/// XMNGUIEventDelegate for the callers that take the sender as an NGUIEventDelegate: the same
/// touches, with the click named OnSingleClick and moves reported without their delta.
/// </summary>
public class NGUIEventDelegate : XMNGUIEventDelegate
{
    public new delegate void EventParams(NGUIEventDelegate sender);

    public new event EventParams OnTouchBegin;
    public new event EventParams OnTouchEnd;
    public new event EventParams OnMoving;
    public event EventParams OnSingleClick;

    public NGUIEventDelegate()
    {
        base.OnTouchBegin += (XMNGUIEventDelegate sender) => { if (OnTouchBegin != null) OnTouchBegin(this); };
        base.OnTouchEnd += (XMNGUIEventDelegate sender) => { if (OnTouchEnd != null) OnTouchEnd(this); };
        base.OnMoving += (XMNGUIEventDelegate sender, Vector2 delta) => { if (OnMoving != null) OnMoving(this); };
        base.OnClick += (XMNGUIEventDelegate sender) => { if (OnSingleClick != null) OnSingleClick(this); };
    }
}
