using System.Collections.Generic;
using System.IO;
using MMT;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleVideoTests
{
    // The intro page with its own Awake steps; PBase's snapshot and menu parts are left out, since
    // they instantiate prefabs that are not shipped.
    class Page : TitleVideo
    {
        protected override void SuperAwake()
        {
            AutoInitEventMask();
            InitSkipButton();
            InitMovie();
            InitEvenCover();
        }
    }

    [Fact]
    public void TheIntroMovieEndingLeavesForTheMap()
    {
        EngineLoop.SetDataFolder(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EngineLoop.Restart();
        new GameObject("WJApplication").AddComponent<WJApplication>();

        // The objects of the TitleVideo scene that its code looks up.
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject cam = new GameObject("Camera");
        cam.transform.parent = root.transform;
        cam.AddComponent<Camera>();
        cam.AddComponent<UICamera>();
        GameObject skip = new GameObject("Skip");
        skip.AddComponent<BoxCollider>();
        skip.AddComponent<UISprite>();
        new GameObject("EventCover").AddComponent<BoxCollider>().gameObject.AddComponent<DragObject>();
        new GameObject("TV");
        new GameObject("MovieTexture").AddComponent<MobileMovieTexture>();
        new GameObject("TitleVideo").AddComponent<Page>();

        // The page plays its movie once it has finished loading, and the movie (no file) ends then.
        List<string> scenes = new List<string> { SceneManager.GetActiveScene().name };
        for (int i = 0; i < 40; i++)
        {
            EngineLoop.Tick(0.02f);
            string active = SceneManager.GetActiveScene().name;
            if (scenes[scenes.Count - 1] != active)
            {
                scenes.Add(active);
            }
        }
        Assert.Equal(new List<string> { scenes[0], "LoadingScene", "MainScene" }, scenes);
    }
}
