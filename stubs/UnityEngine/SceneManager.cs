// Stand-in of the Unity engine, written for this game: scene loading. No scene of the game is
// written, so loading a scene clears the objects of the old one (all but those marked
// DontDestroyOnLoad) and the new scene starts empty.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static bool s_LoadPending;
        internal static readonly List<AsyncLoad> s_AsyncLoads = new List<AsyncLoad>();

        internal class AsyncLoad
        {
            public AsyncOperation Operation = new AsyncOperation();
            public bool Begun;
        }

        /// <summary>The new scene replaces the old one at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { s_LoadPending = true; }

        /// <summary>The new scene replaces the old one at the end of the next frame; then the operation is done.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncLoad();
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
                Load();
                load.Operation.isDone = true;
            }
            if (s_LoadPending)
            {
                s_LoadPending = false;
                Load();
            }
        }

        static void Load()
        {
            var roots = EngineLoop.s_GameObjects.Where(go => go.transform.parent == null && !go.m_DontDestroyOnLoad).ToList();
            foreach (var go in roots) go.DestroyNow(true);
        }
    }
}
