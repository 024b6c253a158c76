// Replacement of NGUI's UIButton for this project, written from the game's calls: a button that
// answers UICamera's OnClick by running its onClick list, with UIButton.current set to it during the
// calls. It is enabled while it and its collider are; in the normal state its sprite shows
// normalSprite.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    private string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal)
                ShowNormalSprite();
        }
    }

    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null)
                col.enabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        UISprite sprite = GetComponent<UISprite>();
        if (mNormalSprite == null && sprite != null)
            mNormalSprite = sprite.spriteName;
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        if (state == State.Normal)
            ShowNormalSprite();
    }

    private void ShowNormalSprite()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(mNormalSprite))
            sprite.spriteName = mNormalSprite;
    }

    void OnClick()
    {
        if (!isEnabled)
            return;
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}
