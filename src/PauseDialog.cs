/*
 * Pause popup for a mini game: ShowDialog adds the prefab under UI Root, stores the game and
 * callback, and opens it with a scale animation. OnButtonClick acts on the name of the clicked
 * NGUI button.
 */
using UnityEngine;
using DG.Tweening;

public class PauseDialog : PopupBoxBase
{
    [HideInInspector]
    public PMiniGame curGame;
    [HideInInspector]
    public ED_Void_I clickCallback;

    public static void ShowDialog(PMiniGame cur, ED_Void_I callback)
    {
        GameObject CanvasObj = GameObject.Find("UI Root");
        CanvasObj = NGUITools.AddChild(CanvasObj, Resources.Load("Entities/RaceScene/Prefab/PauseDialog") as GameObject);
        PauseDialog script = CanvasObj.GetComponent<PauseDialog>();
        script.curGame = cur;
        script.clickCallback = callback;
        script.Show(null, PopupBoxBase.PopupMode.ScaleOutbackWithAlpha);
    }

    protected override void SuperAwake()
    {
        base.SuperAwake();
    }

    public void OnButtonClick()
    {
        string objName = UIButton.current.name;

        if (objName == "MainScene")
        {
            // Without a game reference, MainScene does nothing.
            if (curGame)
            {
                WJUtils.UmengEvent("gameBack_free", PageNumber.P007.ToString());
                curGame.GotoScene(PageNumber.MainScene.ToString(), "LoadingScene");
            }
        }
        else if (objName == "Resume")
        {
            // The callback gets 1 only after the hide finishes; P007Scene treats 1 as resume.
            Hide(delegate()
            {
                clickCallback(1);
            }, true);
        }
    }
}
