/*
 * Pops up a prompt for switching between the princess and horse pages. ShowDialog builds the
 * prefab under "UI Root", shows it, and records the calling game and page, which select the text
 * key and the target scene. The buttons then close the popup or load the other page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchSceneTip : PopupBoxBase
{
    [HideInInspector]
    public PMiniGame curGame;

    protected PageNumber curPage;

    public static void ShowDialog(PMiniGame _game, PageNumber page)
    {
        GameObject UI_Root = GameObject.Find("UI Root");
        UI_Root = NGUITools.AddChild(UI_Root, Resources.Load("UI/Utils/SwitchSceneTip") as GameObject);
        SwitchSceneTip dialog = UI_Root.GetComponent<SwitchSceneTip>();
        dialog.Show(null, PopupMode.ScaleOutbackWithAlpha);
        dialog.curGame = _game;
        dialog.curPage = page;

        LabelAdapter TextTips = WJUtils.FindComponent<LabelAdapter>(UI_Root, "TextTips");
        // P001 shows the "ChangeHorse" text and any other page shows "ChangePrincess".
        TextTips.Reset(dialog.curPage == PageNumber.P001 ? "ChangeHorse" : "ChangePrincess");

    }
    /// <summary>
    /// 挂接在 该UI prefab下所有button的 OnClick 函数
    /// </summary>
    public void OnButtonClick()
    {
        // Buttons are told apart by their object name; any other name does nothing.
        string btnName = UIButton.current.name;
        if (btnName == "Close")
        {
            this.Hide(null, true);
        }
        else if (btnName == "BackMap")
        {
            if (curGame)
            {
                // P001 goes to P002, every other page goes to P001; nothing happens if no game was
                // given.
                curGame.GotoScene(curPage == PageNumber.P001 ? PageNumber.P002.ToString() : PageNumber.P001.ToString(), "LoadingScene");
            }
        }
        else if (btnName == "Cancel")
        {
            this.Hide(null, true);
        }
    }
}
