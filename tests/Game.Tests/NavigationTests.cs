// Tests of the pages' switch and scene tips and of the map's pop-up menu.
using System.Collections.Generic;
using Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// Opens the switch-scene tip and the scene tip on TestPage pages, and a PopupMenu prefab in a
/// fresh app, then taps their buttons by name and checks label texts, dialog removal, the scenes
/// TestPage.RunLoading passes through, and the menu's events in order. Each dialog gets 0.5 s to
/// appear before a tap and 0.4 s to go after Cancel or No.
/// </summary>
public class NavigationTests
{
    /// <summary>
    /// Finds the named object anywhere under the dialog, however deeply nested.
    /// </summary>
    static GameObject Button(Component dialog, string name)
    {
        return WJUtils.FindGameObjectByNameInAllChildren(dialog.gameObject, name);
    }

    [Fact]
    public void TheDressUpPagesTipOffersTheOtherPageAndCancelClosesIt()
    {
        // P001 shows it when the horse is touched, P002 when the princess is.
        TestPage page = TestPage.Build(PageNumber.P002);
        GameScene.Wait(0.2f);
        // The tip is given its own page's number, and its text names the other dress-up page.
        SwitchSceneTip.ShowDialog(page, PageNumber.P002);
        GameScene.Wait(0.5f);
        SwitchSceneTip tip = Object.FindObjectOfType<SwitchSceneTip>();
        Assert.Equal("Leave to Princess Dressup?", Button(tip, "TextTips").GetComponent<UILabel>().text);
        GameScene.Tap(Button(tip, "Cancel"));
        GameScene.Wait(0.4f);
        // Unity's overloaded == makes the destroyed tip compare equal to null.
        Assert.True(tip == null);

        SwitchSceneTip.ShowDialog(page, PageNumber.P002);
        GameScene.Wait(0.5f);
        GameScene.Tap(Button(Object.FindObjectOfType<SwitchSceneTip>(), "BackMap"));
        // On P002's tip, BackMap loads P001, the other dress-up page, by way of LoadingScene.
        Assert.Equal(new List<string> { "LoadingScene", "P001" }, TestPage.RunLoading());

        page = TestPage.Build(PageNumber.P001);
        GameScene.Wait(0.2f);
        SwitchSceneTip.ShowDialog(page, PageNumber.P001);
        GameScene.Wait(0.5f);
        tip = Object.FindObjectOfType<SwitchSceneTip>();
        Assert.Equal("Leave to Horse Dressup?", Button(tip, "TextTips").GetComponent<UILabel>().text);
        GameScene.Tap(Button(tip, "BackMap"));
        Assert.Equal(new List<string> { "LoadingScene", "P002" }, TestPage.RunLoading());
    }

    [Fact]
    public void TheSceneTipNamesTheGameToPlayFirstAndYesGoesThere()
    {
        TestPage page = TestPage.Build(PageNumber.P007);
        GameScene.Wait(0.2f);
        // Shown on P007 but for P004: the text names P004's game, and Yes loads P004.
        SceneTipDialog.ShowDialog(page, PageNumber.P004);
        GameScene.Wait(0.5f);
        SceneTipDialog tip = Object.FindObjectOfType<SceneTipDialog>();
        Assert.Equal("She's hungry. Feed her, please!", tip.GetComponentInChildren<UILabel>().text);
        GameScene.Tap(Button(tip, "NoBtn"));
        GameScene.Wait(0.4f);
        Assert.True(tip == null);

        SceneTipDialog.ShowDialog(page, PageNumber.P004);
        GameScene.Wait(0.5f);
        GameScene.Tap(Button(Object.FindObjectOfType<SceneTipDialog>(), "YesBtn"));
        Assert.Equal(new List<string> { "LoadingScene", "P004" }, TestPage.RunLoading());
    }

    [Fact]
    public void TheMapsMenuOpensItsButtonsAndClosesBeforeThePhoto()
    {
        // As the map joins it: the menu under the UI Root, its events heard.
        GameObject root = GameScene.Start();
        // The handlers are attached before the first frame, so no event is missed.
        PopupMenu menu = NGUITools.AddChild(root, Resources.Load("UI/Common/Prefabs/PopupMenu") as GameObject).GetComponent<PopupMenu>();
        List<string> heard = new List<string>();
        menu.OnMenuOpen += () => heard.Add("open");
        menu.OnMenuClose += () => heard.Add("close");
        menu.OnClickTakePhoto += () => heard.Add("photo");
        menu.OnClickGoHome += () => heard.Add("home");
        // One frame lets the menu start with its Items closed.
        EngineLoop.Tick(0.02f);
        GameObject items = Button(menu, "Items");
        Assert.False(items.activeSelf);

        GameScene.Tap(Button(menu, "but_menu"));
        Assert.True(items.activeSelf);
        // More games adds no event to the menu; it only reaches the platform.
        GameScene.Tap(Button(menu, "but_mgame"));
        Assert.Contains("ShowMoreGameDialog(20180209phrc, market://search?q=studiotech&c=apps)", NativePlatform.Calls);
        GameScene.Tap(Button(menu, "but_photo"));
        Assert.False(items.activeSelf);
        GameScene.Tap(Button(menu, "but_menu"));
        GameScene.Tap(Button(menu, "but_home"));
        GameScene.Tap(Button(menu, "but_menu"));
        // Trace: menu opens; photo closes it and then reports photo; menu opens again; home
        // reports without closing; the third menu tap closes it.
        Assert.Equal(new List<string> { "open", "close", "photo", "open", "home", "close" }, heard);
    }
}
