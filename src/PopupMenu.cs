using UnityEngine;

/// <summary>
/// The map's pop-up menu. Its menu button opens and closes it; while open it offers the photo,
/// home and more-games buttons. The page listens to its events (MainScene).
/// </summary>
public class PopupMenu : MonoBehaviour
{
    public event ED_Void OnClickTakePhoto;
    public event ED_Void OnClickGoHome;
    public event ED_Void OnMenuOpen;
    public event ED_Void OnMenuClose;

    protected GameObject mItems;
    protected bool mIsOpen = false;

    void Start()
    {
        WJUtils.FindComponent<UIButton>(gameObject, "but_menu").onClick.Add(new EventDelegate(this, "OnClickMenu"));
        WJUtils.FindComponent<UIButton>(gameObject, "but_photo").onClick.Add(new EventDelegate(this, "OnClickPhoto"));
        WJUtils.FindComponent<UIButton>(gameObject, "but_home").onClick.Add(new EventDelegate(this, "OnClickHome"));
        WJUtils.FindComponent<UIButton>(gameObject, "but_mgame").onClick.Add(new EventDelegate(this, "OnClickMoreGame"));

        // The menu starts closed; only the menu button shows.
        mItems = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Items");
        mItems.SetActive(false);
    }

    protected void OnClickMenu()
    {
        if (mIsOpen)
        {
            CloseMenu();
        }
        else
        {
            mIsOpen = true;
            mItems.SetActive(true);

            if (OnMenuOpen != null)
            {
                OnMenuOpen();
            }
        }
    }

    protected void CloseMenu()
    {
        mIsOpen = false;
        mItems.SetActive(false);

        if (OnMenuClose != null)
        {
            OnMenuClose();
        }
    }

    protected void OnClickPhoto()
    {
        // The menu closes first, so it is not in the picture.
        CloseMenu();

        if (OnClickTakePhoto != null)
        {
            OnClickTakePhoto();
        }
    }

    protected void OnClickHome()
    {
        if (OnClickGoHome != null)
        {
            OnClickGoHome();
        }
    }

    protected void OnClickMoreGame()
    {
        WJUtils.UmengEvent("moregame");
        WJUtils.ShowMoreGameDialog("20180209phrc", "market://search?q=studiotech&c=apps");
    }
}
