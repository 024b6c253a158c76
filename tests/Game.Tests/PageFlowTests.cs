using System.Collections.Generic;
using System.Linq;
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// A page with PBase and PMiniGame's own code and a chosen page number; like the P00x pages it
// joins its Next button in SuperStart, and it counts its OnFinishLoading calls.
internal class TestPage : PMiniGame
{
    public PageNumber Number;
    public int FinishLoadingCount;

    protected override PageNumber GetPageNum()
    {
        return Number;
    }

    protected override void SuperStart()
    {
        base.SuperStart();
        AutoInitRightTopButton();
    }

    protected override void OnFinishLoading()
    {
        base.OnFinishLoading();
        FinishLoadingCount++;
    }

    // Awake and Start went through to their last steps (an exception would have stopped them).
    public bool StartedFully
    {
        get { return mSnapshot != null && mEventMask != null && mAdsReferenceAnchor != null && mGameMenu != null && nextButton != null; }
    }

    // The objects of a page's scene that its code looks up: the game scene (in a fresh app, or as
    // a loaded scene brings it) with the Next button, and the page itself.
    public static TestPage Build(PageNumber number, bool freshApp = true)
    {
        GameObject root = freshApp ? GameScene.Start() : GameScene.BuildScene();
        GameScene.AddBox(root, "NextSceneBtn", new Vector3(500f, 250f, 0f)).AddComponent<UIButton>();

        TestPage page = new GameObject(number.ToString()).AddComponent<TestPage>();
        page.Number = number;
        return page;
    }

    // Runs frames until no scene change is going on, and gives the scenes that became active.
    public static List<string> RunLoading()
    {
        List<string> scenes = new List<string>();
        for (int i = 0; i < 20 && (i == 0 || LoadingScene.IsLoading); i++)
        {
            EngineLoop.Tick(0.02f);
            string active = SceneManager.GetActiveScene().name;
            if (scenes.Count == 0 || scenes[scenes.Count - 1] != active)
            {
                scenes.Add(active);
            }
        }
        Assert.False(LoadingScene.IsLoading);
        return scenes;
    }
}

public class PageFlowTests
{
    // The key goes down in one frame and up, when PBase reads it, in the next.
    static void PressBack()
    {
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Tick(0.02f);
        EngineLoop.Tick(0.02f);
    }

    [Fact]
    public void APageComesThroughTheLoadingSceneAndItsMaskSwallowsTouchesUntilLoadingEnds()
    {
        GameScene.Start();
        LoadingScene.GotoScene(PageNumber.P006.ToString());
        Assert.True(LoadingScene.IsLoading);

        // The page's objects come with its scene; loading is still going on when they start.
        while (SceneManager.GetActiveScene().name != "P006")
        {
            EngineLoop.Tick(0.02f);
        }
        Assert.True(LoadingScene.IsLoading);
        TestPage page = TestPage.Build(PageNumber.P006, false);
        GameObject next = GameObject.Find("NextSceneBtn");
        EngineLoop.Tick(0.02f);
        Assert.False(LoadingScene.IsLoading);
        Assert.True(GameObject.Find("UI Root/Event Mask").activeSelf);
        GameScene.Tap(next);
        Assert.False(LoadingScene.IsLoading);
        Assert.Equal(0, page.FinishLoadingCount);

        // The mask goes once the page's check sees the loading ended; it finishes loading once.
        GameScene.Wait(0.2f);
        Assert.True(page.StartedFully);
        Assert.Null(GameObject.Find("UI Root/Event Mask"));
        GameScene.Wait(1f);
        Assert.Equal(1, page.FinishLoadingCount);
        Assert.Equal(new[] { "UmengEvent(SceneP006)", "UmengEvent(choosegame, P006)" },
            NativePlatform.Calls.Where(c => c.StartsWith("UmengEvent")));
        // The page's music plays on the sound player that the app object holds.
        Assert.True(WJApplication.AppInstance.GetComponent<WJSound2D>().GetComponent<AudioSource>().loop);

        GameScene.Tap(next);
        Assert.True(GameObject.Find("UI Root/Event Mask").activeSelf);
        Assert.Equal(new List<string> { "LoadingScene", "P001" }, TestPage.RunLoading());
    }

    [Fact]
    public void NextGoesToTheFollowingPageAndP006WrapsToP001()
    {
        TestPage.Build(PageNumber.P006);
        EngineLoop.Tick(0.02f);

        GameObject.Find("NextSceneBtn").SendMessage("OnClick");
        Assert.Equal(new List<string> { "LoadingScene", "P001" }, TestPage.RunLoading());
    }

    [Fact]
    public void TheMenusGobackGoesToTheMapAndTellsWhetherTheGameWasFinished()
    {
        TestPage.Build(PageNumber.P004);
        GameScene.Wait(0.2f);
        GameScene.Tap(GameObject.Find("UI Root/Screen_TopLeft/GameMenu/Goback"));
        Assert.Contains("UmengEvent(gameBack_free, P004)", NativePlatform.Calls);
        Assert.Equal(new List<string> { "LoadingScene", "MainScene" }, TestPage.RunLoading());
    }

    [Fact]
    public void BackGoesToTheHomePagesAndIsIgnoredOnP008AndWhileLoading()
    {
        PageNumber[] pages = { PageNumber.TitleVideo, PageNumber.MainScene, PageNumber.P003, PageNumber.P007, PageNumber.P008 };
        string[] targets = { "MainPage", "MainPage", "MainScene", "MainScene", null };
        for (int i = 0; i < pages.Length; i++)
        {
            TestPage.Build(pages[i]);
            PressBack();
            if (targets[i] == null)
            {
                Assert.False(LoadingScene.IsLoading);
                Assert.NotNull(GameObject.Find(pages[i].ToString()));
            }
            else
            {
                Assert.Equal(new List<string> { "LoadingScene", targets[i] }, TestPage.RunLoading());
            }
        }

        // On the home page Back goes to the phone.
        TestPage.Build(PageNumber.MainPage);
        PressBack();
        Assert.False(LoadingScene.IsLoading);
        Assert.Contains("CallAction_Void(DisableAndroidBack, )", NativePlatform.Calls);

        // Back is ignored while a scene change is going on, so none is asked twice.
        TestPage.Build(PageNumber.P003);
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Tick(0.02f);
        LoadingScene.GotoScene(PageNumber.P004.ToString());
        Assert.Equal(new List<string> { "LoadingScene", "P004" }, TestPage.RunLoading());
    }

    [Fact]
    public void APageWithABannerAsksForItAtTheBottomAndItsAnchorsFollowTheBannersSize()
    {
        // The scene was laid out for a banner; the ad stand-in shows none, so the bottom anchors
        // come back to the screen's edge and the layout check then stops adjusting them.
        TestPage.Build(PageNumber.P004);
        UIAnchor bottom = GameObject.Find("UI Root/Screen_Bottom").GetComponent<UIAnchor>();
        UIAnchor bottomRight = GameObject.Find("UI Root/Screen_BottomRight").GetComponent<UIAnchor>();
        bottom.pixelOffset.y = 90f;
        bottomRight.pixelOffset.y = 90f;
        GameScene.Wait(1f);
        Assert.Contains("ShowBanner(" + Common.GOOGLE_ADS_ID + ", 5, -2, -2)", NativePlatform.Calls);
        Assert.InRange(bottom.pixelOffset.y, 0f, 1f);
        Assert.InRange(bottomRight.pixelOffset.y, 0f, 1f);
        Assert.False(Object.FindObjectOfType<TestPage>().IsInvoking("AdsUpdate"));

        // The map, the spa, the studio, training, the race and the stable show no banner.
        TestPage.Build(PageNumber.P003);
        GameScene.Wait(0.5f);
        Assert.DoesNotContain(NativePlatform.Calls, c => c.StartsWith("ShowBanner"));
    }
}
