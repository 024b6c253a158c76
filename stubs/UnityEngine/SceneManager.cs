// Stand-in of the Unity engine, written for this game: scene loading. No scene of the game is
// written, so loading a scene clears the objects of the old one (all but those marked
// DontDestroyOnLoad) and makes an empty scene of the asked name the active one.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        public string name { get { return m_Name; } }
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

        public static Scene GetActiveScene() { return new Scene { m_Name = s_ActiveScene }; }

        /// <summary>The new scene becomes active at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { s_PendingLoad = sceneName; }

        /// <summary>The load finishes at the end of the next frame, or of the first frame after allowSceneActivation is set.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncLoad { SceneName = sceneName };
            s_AsyncLoads.Add(load);
            return load.Operation;
        }

        /// <summary>The end of a frame: a pending load is carried out.</summary>
        internal static void EndFrame()
        {
            foreach (var load in s_AsyncLoads.ToArray())
            {
                if (!load.Begun) { load.Begun = true; continue; }
                load.Operation.m_Progress = 0.9f;
                if (!load.Operation.allowSceneActivation) continue;
                s_AsyncLoads.Remove(load);
                Load(load.SceneName);
                load.Operation.Finish();
            }
            if (s_PendingLoad != null)
            {
                var name = s_PendingLoad;
                s_PendingLoad = null;
                Load(name);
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
