// Replacement of NGUI's UIButton for this project, written from the game's calls: a button that
// answers UICamera's OnClick by running its onClick list, with UIButton.current set to it during the
// calls. It is enabled while it and its collider are. Its sprite shows the sprite named for its
// state: pressed while a touch holds it down, disabled after SetState(Disabled), else normal (no
// mouse hovers here).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private string[] mSprites = new string[4];

    public string normalSprite { get { return mSprites[(int)State.Normal]; } set { SetSprite(State.Normal, value); } }
    public string hoverSprite { get { return mSprites[(int)State.Hover]; } set { SetSprite(State.Hover, value); } }
    public string pressedSprite { get { return mSprites[(int)State.Pressed]; } set { SetSprite(State.Pressed, value); } }
    public string disabledSprite { get { return mSprites[(int)State.Disabled]; } set { SetSprite(State.Disabled, value); } }

    /// <summary>The button answers touches while it and its collider are enabled (the game turns the collider off).</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return enabled && (col == null || col.enabled);
        }
    }

    void Awake()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (normalSprite == null && sprite != null)
            normalSprite = sprite.spriteName;
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        ShowSprite();
    }

    private void SetSprite(State state, string spriteName)
    {
        mSprites[(int)state] = spriteName;
        if (mState == state)
            ShowSprite();
    }

    private void ShowSprite()
    {
        UISprite sprite = GetComponent<UISprite>();
        string spriteName = mSprites[(int)mState];
        if (sprite != null && !string.IsNullOrEmpty(spriteName))
            sprite.spriteName = spriteName;
    }

    void OnPress(bool pressed)
    {
        if (isEnabled)
            SetState(pressed ? State.Pressed : State.Normal, false);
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
