/*
 * Shows the training help popup. ShowDialog loads the prefab under the UI Root object, stores the
 * callback and opens it with a scale and fade animation; the Close or YesBtn button hides the
 * popup and then runs the callback.
 */
using UnityEngine;

public class TrainingHelpDialog : PopupBoxBase
{
    public static void ShowDialog(ED_Void _helpFinish)
    {
        GameObject pObject = GameObject.Find("UI Root");
        pObject = NGUITools.AddChild(pObject, Resources.Load("Entities/P006/Prefab/TrainingHelpDialog") as GameObject);
        TrainingHelpDialog pDialog = pObject.GetComponent<TrainingHelpDialog>();
        pDialog.helpFinish = _helpFinish;
        pDialog.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    [HideInInspector]
    public ED_Void helpFinish;

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    public void OnButtonClick()
    {
        string pName = UIButton.current.name;
        // The callback runs inside Hide's completion delegate, that is, after hiding, and it must
        // not be null. Any other button name does nothing.
        if (pName == "Close" || pName == "YesBtn")
            Hide(
            delegate()
            {
                helpFinish();
            },
            true);
    }
}
