/*
 * One row of the ranking list. Generate instantiates the row prefab, adds this component and gives
 * it the template for a key, and Start copies the template's sprites, labels and points into the
 * row's widgets. Update then keeps the rank number equal to the row's sibling position plus one,
 * and once SetPointsLabel has been called it shows that string instead of the template points.
 * Show and Hide fade only the background sprite.
 */
using UnityEngine;
using DG.Tweening;

public class RankItem : MonoBehaviour
{
    public RankItemTemplate Template = null;

    protected Transform mBoxsRoot = null;
    protected UISprite mBgIcon = null;
    protected UISprite mHeadIcon = null;
    protected UILabel mIndexLabel = null;
    protected UILabel mNameLabel = null;
    protected UILabel mPointsLabel = null;
    /// <summary>
    /// Empty means no override; any other value replaces the points text every frame.
    /// </summary>
    protected string mPointsStr = string.Empty;

    public static RankItem Generate(string prefabPath, string dressKey, Transform parent, Vector3 localPos)
    {
        RankItem ret = null;
        GameObject newItem = WJUtils.InstantiatePrefab(prefabPath, parent.gameObject);
        newItem.transform.localPosition = localPos;
        // AddComponent runs Awake at once on an active object, before Template is set on the next
        // line; Template is therefore read only in Start, which runs later.
        ret = newItem.AddComponent<RankItem>();
        ret.Template = RankItemTemplate.Tem(dressKey);
        return ret;
    }

    void Awake()
    {
        mBoxsRoot = gameObject.transform.parent.parent;
        mBgIcon = WJUtils.FindComponent<UISprite>(gameObject, "BgIcon");
        mHeadIcon = WJUtils.FindComponent<UISprite>(gameObject, "HeadIcon");
        // The three labels are looked up under BgIcon, so the prefab must nest them there.
        mIndexLabel = WJUtils.FindComponent<UILabel>(mBgIcon.gameObject, "IndexLabel");
        mNameLabel = WJUtils.FindComponent<UILabel>(mBgIcon.gameObject, "NameLabel");
        mPointsLabel = WJUtils.FindComponent<UILabel>(mBgIcon.gameObject, "PointsLabel");
    }

    void Start()
    {
        mBgIcon.spriteName = Template.BgIcon;
        mBgIcon.MakePixelPerfect();
        mHeadIcon.spriteName = Template.HeadIcon;
        mHeadIcon.MakePixelPerfect();
        mIndexLabel.text = Template.IndexLabel;
        mNameLabel.text = Template.NameLabel;
        mPointsLabel.text = Template.Points.ToString();
        mBgIcon.alpha = 1f;
        mIndexLabel.alpha = 1f;
        mNameLabel.alpha = 1f;
        mPointsLabel.alpha = 1f;
    }

    void Update()
    {
        // Runs every frame so the number follows reorders made through SetSiblingIndex.
        mIndexLabel.text = (transform.GetSiblingIndex()+1).ToString();

        if (mPointsStr != string.Empty)
        {
            mPointsLabel.text = mPointsStr;
        }
    }

    protected void ShowElement(UISprite element)
    {
        // Kills fades tagged with this sprite first, so a Show and a Hide never run at the same
        // time; the new tween takes the same id.
        DOTween.Kill(element);
        if (element.alpha != 1f)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 1.0f, 0.3f).SetId(element);
        }
    }

    protected void HideElement(UISprite element)
    {
        DOTween.Kill(element);
        if (element.alpha != 0f)
        {
            DOTween.To(() => element.alpha, alpha => element.alpha = alpha, 0.0f, 0.3f).SetId(element);
        }
    }

    public void Show()
    {
        ShowElement(mBgIcon);
    }

    public void Hide()
    {
        HideElement(mBgIcon);
    }

    public void SetPointsLabel(string points)
    {
        mPointsStr = points;
    }
}
