// Tests of the intro video page (TitleVideo).
using System.Collections.Generic;
using MMT;
using Platform;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleVideoTests
{
    // The objects of the TitleVideo scene that its code looks up, and the page: the skip button
    // over the touch cover that fills the screen, the TV and the movie.
    static MobileMovieTexture BuildScene()
    {
        GameObject root = GameScene.Start();
        GameScene.AddBox(root, "Skip", new Vector3(560f, 300f, 0f)).AddComponent<UISprite>();
        GameObject cover = GameScene.AddChild(root, "EventCover", Vector3.zero);
        cover.AddComponent<BoxCollider>().size = new Vector3(1280f, 720f, 1f);
        cover.AddComponent<DragObject>();
        new GameObject("TV");
        MobileMovieTexture movie = new GameObject("MovieTexture").AddComponent<MobileMovieTexture>();
        new GameObject("TitleVideo").AddComponent<TitleVideo>();
        return movie;
    }

    static List<string> RunScenes(int frames)
    {
        List<string> scenes = new List<string> { SceneManager.GetActiveScene().name };
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Tick(0.02f);
            string active = SceneManager.GetActiveScene().name;
            if (scenes[scenes.Count - 1] != active)
            {
                scenes.Add(active);
            }
        }
        return scenes;
    }

    [Fact]
    public void TheIntroMovieEndingLeavesForTheMap()
    {
        BuildScene();
        Assert.NotNull(GameObject.Find("UI Root/Snapshot"));

        // The page plays its movie once it has finished loading, and the movie (no file) ends then.
        List<string> scenes = RunScenes(40);
        Assert.Equal(new List<string> { scenes[0], "LoadingScene", "MainScene" }, scenes);
        Assert.Contains("UmengEvent(animationskip)", NativePlatform.Calls);
    }

    [Fact]
    public void ATapOnTheCoverFadesSkipInAndOutAndSkipLeavesForTheMap()
    {
        // The player is held, as while a real film plays: the stand-in's movie has no file and
        // would end on its first frame.
        BuildScene().enabled = false;
        GameObject cover = GameObject.Find("UI Root").transform.Find("EventCover").gameObject;
        UISprite skip = GameObject.Find("UI Root/Skip").GetComponent<UISprite>();
        Assert.Equal(0f, skip.alpha);
        Assert.False(cover.activeSelf);

        GameScene.Wait(0.2f);
        Assert.True(cover.activeSelf);
        GameScene.Tap(cover);
        GameScene.Wait(0.2f);
        Assert.Equal(1f, skip.alpha);
        GameScene.Tap(cover);
        GameScene.Wait(0.2f);
        Assert.Equal(0f, skip.alpha);

        GameScene.Tap(skip.gameObject);
        Assert.True(cover == null);
        Assert.Equal(new List<string> { "LoadingScene", "MainScene" }, TestPage.RunLoading());
    }
}
