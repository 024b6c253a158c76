using UnityEngine;

/// <summary>
/// The page's photo view (prefab "UI/Common/Prefabs/Snapshot" under the UI Root): its LBSnapshot
/// box shows the capture, its Save button has the phone keep the picture in its album, and its Close
/// button hides the box and raises OnClickClose, which the page answers by releasing the picture and
/// bringing its banner back.
/// </summary>
[RequireComponent(typeof(LBSnapshot))]
public class Snapshot : MonoBehaviour
{
    public event ED_Void OnClickClose;

    protected LBSnapshot mSnapshotBox;

    void Awake()
    {
        mSnapshotBox = GetComponent<LBSnapshot>();
        WJUtils.FindComponent<UIButton>(gameObject, "Close").onClick.Add(new EventDelegate(this, "OnClickCloseBtn"));
        WJUtils.FindComponent<UIButton>(gameObject, "Save").onClick.Add(new EventDelegate(this, "OnClickSaveBtn"));
    }

    protected void OnClickSaveBtn()
    {
        Common.PlaySoundEffect("Common:button");
        mSnapshotBox.SaveSnapshot();
    }

    protected void OnClickCloseBtn()
    {
        Common.PlaySoundEffect("Common:close");
        mSnapshotBox.HideSnapshot();

        if (OnClickClose != null)
        {
            OnClickClose();
        }
    }
}
