// Stand-in of the Unity engine, written for this game: scene loading. No scene of the game is
// written, so loading a scene clears the objects of the old one (all but those marked
// DontDestroyOnLoad) and an empty scene of the asked name becomes the active one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string s_ActiveScene = "";
        internal static string s_PendingLoad;
        internal static readonly List<AsyncLoad> s_AsyncLoads = new List<AsyncLoad>();

        internal class AsyncLoad
        {
            public string SceneName;
            public AsyncOperation Operation = new AsyncOperation();
            public bool Begun;
        }

        public static Scene GetActiveScene() { return new Scene { name = s_ActiveScene }; }

        /// <summary>The new scene replaces the old one at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { s_PendingLoad = sceneName; }

        /// <summary>The new scene replaces the old one at the end of the next frame; then the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncLoad { SceneName = sceneName };
            s_AsyncLoads.Add(load);
            return load.Operation;
        }

        /// <summary>The end of a frame: pending loads are carried out.</summary>
        internal static void EndFrame()
        {
            foreach (var load in s_AsyncLoads.ToArray())
            {
                if (!load.Begun) { load.Begun = true; continue; }
                s_AsyncLoads.Remove(load);
                Load(load.SceneName);
                load.Operation.isDone = true;
            }
            if (s_PendingLoad != null)
            {
                var sceneName = s_PendingLoad;
                s_PendingLoad = null;
                Load(sceneName);
            }
        }

        static void Load(string sceneName)
        {
            var roots = EngineLoop.s_GameObjects.Where(go => go.transform.parent == null && !go.m_DontDestroyOnLoad).ToList();
            foreach (var go in roots) go.DestroyNow(true);
            s_ActiveScene = sceneName;
        }
    }
}
