// The start: plays the part of the Unity player for the game. It sets the engine stand-in's
// screen and data folder, creates the application object as the game's first scene would, asks the
// game's LoadingScene for the first page and runs the frame loop. No scene is built: the page
// scenes are not part of this repository, so each page loads as an empty scene.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        string dataFolder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "princess-horse-data");
        Directory.CreateDirectory(dataFolder);

        EngineLoop.SetScreenSize(1280, 720);
        EngineLoop.SetDataFolder(dataFolder);

        new GameObject("WJApplication").AddComponent<WJApplication>();
        LoadingScene.GotoScene(PageNumber.TitleVideo.ToString());

        string scene = null;
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Tick(1f / 60f);
            if (SceneManager.GetActiveScene().name != scene)
            {
                scene = SceneManager.GetActiveScene().name;
                Console.WriteLine("frame " + (i + 1) + ": scene " + scene + (LoadingScene.IsLoading ? " (loading)" : ""));
            }
        }
        Console.WriteLine("ran " + frames + " frames, " + Time.time.ToString("0.00") + " s; scene " + scene);
        return 0;
    }
}
