/*
 * Shows the training level popup. ShowDialog places the prefab under the UI Root object and stores
 * the selection callback; a level button hides the popup and then passes that level's number to
 * the callback.
 */
using UnityEngine;

public class TrainingLevelDialog : PopupBoxBase
{
    public static void ShowDialog(ED_Void_I _selectedCallback)
    {
        GameObject pObject = GameObject.Find("UI Root");
        pObject = NGUITools.AddChild(pObject, Resources.Load("Entities/P006/Prefab/TrainingLevelDialog") as GameObject);
        TrainingLevelDialog pDialog = pObject.GetComponent<TrainingLevelDialog>();
        pDialog.selectedCallback = _selectedCallback;
        pDialog.Show(null, PopupMode.ScaleOutbackWithAlpha);
    }

    [HideInInspector]
    public ED_Void_I selectedCallback;

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    public void OnButtonClick()
    {
        string pName = UIButton.current.name;
        // Closing counts as choosing level 0, the same as Training_0. Training_1 and Training_2
        // pass 1 and 2. Each value reaches the callback only after the hide finishes, and any
        // other button name does nothing.
        if (pName == "Close" || pName == "Training_0")
            Hide(
            delegate()
            {
                selectedCallback(0);
            },
            true);
        else if (pName == "Training_1")
            Hide(
            delegate()
            {
                selectedCallback(1);
            },
            true);
        else if (pName == "Training_2")
            Hide(
            delegate()
            {
                selectedCallback(2);
            },
            true);
    }
}
