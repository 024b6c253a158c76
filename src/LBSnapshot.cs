using UnityEngine;

/// <summary>
/// The photo box of the page's Snapshot view: it shows a captured picture as the texture of its
/// "Photo" renderer. Current is the box of the page that is open, which PBase.DoSnapshot shows its
/// capture in.
/// </summary>
public class LBSnapshot : MonoBehaviour
{
    public static LBSnapshot Current { get; protected set; }

    protected GameObject mBox;
    protected Renderer mPhoto;

    void Awake()
    {
        Current = this;

        mBox = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Box");
        mPhoto = WJUtils.FindComponent<Renderer>(gameObject, "Photo");
    }

    void Start()
    {
        // Hidden after every Awake of the view has found its parts in the box.
        mBox.SetActive(false);
    }

    void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }

    public void ShowSnapshot(Texture2D texture)
    {
        mPhoto.material.mainTexture = texture;
        mBox.SetActive(true);
    }

    public void SaveSnapshot()
    {
        WJUtils.SaveToAlbum((Texture2D)mPhoto.material.mainTexture);
    }

    public void HideSnapshot()
    {
        mBox.SetActive(false);
        // The picture itself is released by the page (WJUtils.ReleaseLastScreenshot).
        mPhoto.material.mainTexture = null;
    }
}
