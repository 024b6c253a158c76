using UnityEngine;

/// <summary>
/// One tab of a scroll list: a tap raises OnClick, then selects the tab and unselects its sibling
/// tabs. IsSelected shows the tab's child "Selected" and, through its panel's alpha, TargetPage,
/// the page of items that the tab stands for.
/// </summary>
public class ScrollCheckBox : MonoBehaviour
{
    public delegate void EventScrollCheckBox(ScrollCheckBox sender);
    public event EventScrollCheckBox OnClick;

    public string ScrollItemKey = string.Empty;
    public GameObject TargetPage;

    // Set by the owner the first time the page is opened.
    [HideInInspector]
    public bool IsChoosed = false;

    protected bool mIsSelected = false;
    protected Transform mSelectedMark;

    public bool IsSelected
    {
        get { return mIsSelected; }
        set
        {
            mIsSelected = value;
            if (mSelectedMark != null)
            {
                mSelectedMark.gameObject.SetActive(value);
            }
            UIPanel page = TargetPage != null ? TargetPage.GetComponent<UIPanel>() : null;
            if (page != null)
            {
                page.alpha = value ? 1f : 0f;
            }
        }
    }

    void Awake()
    {
        mSelectedMark = transform.Find("Selected");

        // The tab only grows a little under the finger; it is never dragged.
        DragObject drag = gameObject.AddComponent<DragObject>();
        drag.CanDragMove = false;
        drag.TouchEffectPositionBy = Vector3.zero;
        drag.TouchEffectRotationBy = Vector3.zero;
        drag.OnClick += (DragObject sender) =>
        {
            if (OnClick != null)
            {
                OnClick(this);
            }
            foreach (ScrollCheckBox tab in transform.parent.GetComponentsInChildren<ScrollCheckBox>(true))
            {
                tab.IsSelected = tab == this;
            }
            return false;
        };
    }
}
