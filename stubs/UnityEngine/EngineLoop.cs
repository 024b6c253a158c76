// Stand-in of the Unity engine, written for this game: the one entry that Unity itself does not
// have. The host and the tests play the engine's part through it: they run frames, size the
// screen, choose the data folder, restart the app, press keys and touch the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Object> s_PendingDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour.InvokeEntry> s_Invokes = new List<MonoBehaviour.InvokeEntry>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs one frame: time advances; Start for scripts not yet started; FixedUpdate and the physics
        /// pass for each fixed step that is due; Update; coroutines and Invoke timers that are due;
        /// animators advance; LateUpdate; the end of the frame (WaitForEndOfFrame, objects destroyed with
        /// Destroy, a pending scene load); input moves on.
        /// </summary>
        public static void Tick(float deltaTime)
        {
            Time.s_RealTime += deltaTime;
            Time.s_DeltaTime = deltaTime;
            Time.s_Time += deltaTime;
            Time.s_FrameCount++;

            foreach (var script in LiveScripts()) if (!script.m_Started && script.m_Live) script.RunStart();

            FixedSteps();

            CallAll("Update");
            RunCoroutines(Coroutine.Phase.Update);
            RunInvokes();
            foreach (var go in s_GameObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var animator in go.m_Components.OfType<Animator>().ToArray()) animator.Advance(Time.deltaTime);
            CallAll("LateUpdate");

            RunCoroutines(Coroutine.Phase.EndOfFrame);
            foreach (var obj in s_PendingDestroy.ToArray())
                if (obj.m_Destroyed || obj.m_DestroyAt <= Time.time)
                {
                    s_PendingDestroy.Remove(obj);
                    obj.DestroyNow(true);
                }
            SceneManager.EndFrame();
            Input.EndFrame();
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        /// <summary>Sets Application.persistentDataPath and reads PlayerPrefs from there.</summary>
        public static void SetDataFolder(string path)
        {
            Application.s_PersistentDataPath = path;
            PlayerPrefs.Load();
        }

        /// <summary>
        /// The app is killed and started again: every object is gone without OnDestroy, time and frame
        /// count are zero, input is cleared, the scene is empty and PlayerPrefs are read from the file.
        /// </summary>
        public static void Restart()
        {
            foreach (var go in s_GameObjects.ToArray()) go.DestroyNow(false);
            s_GameObjects.Clear();
            s_PendingDestroy.Clear();
            s_Invokes.Clear();
            s_Coroutines.Clear();
            Physics.s_Contacts.Clear();
            Resources.s_Loaded.Clear();
            PrefabReader.s_Properties.Clear();
            SceneManager.s_ActiveScene = "";
            SceneManager.s_PendingLoad = null;
            SceneManager.s_AsyncLoads.Clear();
            Time.s_Time = Time.s_DeltaTime = Time.s_FixedTime = Time.s_RealTime = 0f;
            Time.s_FrameCount = 0;
            Input.Clear();
            PlayerPrefs.Load();
        }

        /// <summary>The key is down during the next frame; Input.GetKeyUp is true during the frame after it.</summary>
        public static void PressKey(KeyCode key) { Input.s_KeysDown.Add(key); }

        /// <summary>
        /// The touch as the next frame sees it (deltaPosition from where the last frame saw it); after
        /// that frame Began/Moved become Stationary and Ended/Canceled are removed.
        /// </summary>
        public static void SetTouch(int fingerId, Vector2 screenPosition, TouchPhase phase)
        {
            Input.SetTouch(fingerId, screenPosition, phase);
        }

        static List<MonoBehaviour> LiveScripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_GameObjects.ToArray())
                if (go.activeInHierarchy)
                    list.AddRange(go.m_Components.OfType<MonoBehaviour>());
            return list;
        }

        static void CallAll(string method)
        {
            foreach (var script in LiveScripts())
                if (script.m_Started && script.m_Live) Messages.Call(script, method);
        }

        /// <summary>As many fixed steps as game time has passed, ten at most in one frame.</summary>
        static void FixedSteps()
        {
            int steps = 0;
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
            {
                if (++steps > 10)
                {
                    Time.s_FixedTime = Time.s_Time;
                    break;
                }
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                try
                {
                    CallAll("FixedUpdate");
                    Physics.Step();
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
        }

        static void RunCoroutines(Coroutine.Phase phase)
        {
            foreach (var coroutine in s_Coroutines.ToArray())
                if (coroutine.IsDue(phase)) coroutine.Step();
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        static void RunInvokes()
        {
            foreach (var entry in s_Invokes.ToArray())
            {
                for (int calls = 0; calls < 100 && entry.Due <= Time.time && s_Invokes.Contains(entry); calls++)
                {
                    if (entry.Owner == null) { s_Invokes.Remove(entry); break; }
                    if (entry.Rate < 0f) s_Invokes.Remove(entry);
                    else entry.Due = entry.Rate > 0f ? entry.Due + entry.Rate : Time.time + 1e-4f;
                    if (!Messages.Call(entry.Owner, entry.Method))
                        Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.Method + " couldn't be called.");
                }
            }
        }
    }
}
