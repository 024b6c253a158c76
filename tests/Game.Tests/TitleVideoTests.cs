using System.Collections.Generic;
using MMT;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleVideoTests
{
    [Fact]
    public void TheIntroMovieEndingLeavesForTheMap()
    {
        // The objects of the TitleVideo scene that its code looks up, and the page.
        GameScene.Start();
        GameObject skip = new GameObject("Skip");
        skip.AddComponent<BoxCollider>();
        skip.AddComponent<UISprite>();
        new GameObject("EventCover").AddComponent<BoxCollider>().gameObject.AddComponent<DragObject>();
        new GameObject("TV");
        new GameObject("MovieTexture").AddComponent<MobileMovieTexture>();
        new GameObject("TitleVideo").AddComponent<TitleVideo>();
        Assert.NotNull(GameObject.Find("UI Root/Snapshot"));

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
