using System.Collections.Generic;
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PageFlowTests
{
    // A page with PBase and PMiniGame's own code and a chosen page number; like the P00x pages it
    // joins its Next button in SuperStart, and it counts its OnFinishLoading calls.
    class Page : PMiniGame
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
    }

    // The objects of a page's scene that its code looks up: the game scene (in a fresh app, or as
    // a loaded scene brings it) with the Next button, and the page itself.
    static Page BuildPage(PageNumber number, bool freshApp = true)
    {
        GameObject root = freshApp ? GameScene.Start() : GameScene.BuildScene();
        GameScene.AddBox(root, "NextSceneBtn", new Vector3(500f, 250f, 0f)).AddComponent<UIButton>();

        Page page = new GameObject(number.ToString()).AddComponent<Page>();
        page.Number = number;
        return page;
    }

    // Runs frames until no scene change is going on, and gives the scenes that became active.
    static List<string> RunLoading()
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

    // The key goes down in one frame and up, when PBase reads it, in the next.
    static void PressBack()
    {
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Tick(0.02f);
        EngineLoop.Tick(0.02f);
    }

    [Fact]
    public void APageFinishesLoadingOnceTheLoadingSceneHasLoadedIt()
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
        Page page = BuildPage(PageNumber.P006, false);

        EngineLoop.Tick(0.02f);
        Assert.False(LoadingScene.IsLoading);
        Assert.Equal(0, page.FinishLoadingCount);
        for (int i = 0; i < 10; i++) EngineLoop.Tick(0.02f);
        Assert.Equal(1, page.FinishLoadingCount);
        for (int i = 0; i < 50; i++) EngineLoop.Tick(0.02f);
        Assert.Equal(1, page.FinishLoadingCount);
    }

    [Fact]
    public void APageStartsWithItsViewsAndItsPhotoButtonShowsASnapshotUntilClosed()
    {
        Page page = BuildPage(PageNumber.P001);
        GameScene.Wait(0.2f);
        Assert.True(page.StartedFully);
        Assert.Equal(1, page.FinishLoadingCount);
        Assert.Null(GameObject.Find("UI Root/Event Mask"));

        GameObject box = GameObject.Find("UI Root/Snapshot/Box");
        Assert.Null(box);
        GameScene.Tap(GameObject.Find("UI Root/Screen_TopLeft/GameMenu/Photo"));
        GameScene.Wait(0.6f);
        box = GameObject.Find("UI Root/Snapshot/Box");
        Renderer photo = box.transform.Find("Photo").GetComponent<Renderer>();
        Assert.Equal(1280, photo.material.mainTexture.width);
        Assert.Null(GameObject.Find("UI Root/Event Mask"));

        GameScene.Tap(box.transform.Find("Close").gameObject);
        Assert.False(box.activeSelf);
        Assert.Null(photo.material.mainTexture);
    }

    [Fact]
    public void NextGoesToTheFollowingPageAndP006WrapsToP001()
    {
        BuildPage(PageNumber.P006);
        EngineLoop.Tick(0.02f);

        GameObject.Find("NextSceneBtn").SendMessage("OnClick");
        Assert.Equal(new List<string> { "LoadingScene", "P001" }, RunLoading());
    }

    [Fact]
    public void BackGoesToTheHomePagesAndIsIgnoredOnP008AndWhileLoading()
    {
        PageNumber[] pages = { PageNumber.TitleVideo, PageNumber.MainScene, PageNumber.P003, PageNumber.P007, PageNumber.P008 };
        string[] targets = { "MainPage", "MainPage", "MainScene", "MainScene", null };
        for (int i = 0; i < pages.Length; i++)
        {
            BuildPage(pages[i]);
            PressBack();
            if (targets[i] == null)
            {
                Assert.False(LoadingScene.IsLoading);
                Assert.NotNull(GameObject.Find(pages[i].ToString()));
            }
            else
            {
                Assert.Equal(new List<string> { "LoadingScene", targets[i] }, RunLoading());
            }
        }

        // On the home page Back goes to the phone.
        BuildPage(PageNumber.MainPage);
        PressBack();
        Assert.False(LoadingScene.IsLoading);
        Assert.Contains("CallAction_Void(DisableAndroidBack, )", NativePlatform.Calls);

        // Back is ignored while a scene change is going on, so none is asked twice.
        BuildPage(PageNumber.P003);
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.Tick(0.02f);
        LoadingScene.GotoScene(PageNumber.P004.ToString());
        Assert.Equal(new List<string> { "LoadingScene", "P004" }, RunLoading());
    }
}
