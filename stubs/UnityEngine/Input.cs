// Stand-in of the Unity engine, written for this game: keys, touches and the gyroscope, as
// EngineLoop.PressKey and EngineLoop.SetTouch hand them in.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>The device's gyroscope; it keeps still, so the attitude stays where it is.</summary>
    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        internal static List<Touch> s_Touches = new List<Touch>();
        internal static Dictionary<int, Vector2> s_FramePositions = new Dictionary<int, Vector2>();
        static readonly Gyroscope s_Gyro = new Gyroscope();

        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static Gyroscope gyro { get { return s_Gyro; } }

        /// <summary>EngineLoop.SetTouch: the touch as the next frame sees it.</summary>
        internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Vector2 last;
            var delta = s_FramePositions.TryGetValue(fingerId, out last) ? position - last : Vector2.zero;
            var touch = new Touch { fingerId = fingerId, position = position, deltaPosition = delta, phase = phase };
            int index = s_Touches.FindIndex(t => t.fingerId == fingerId);
            if (index >= 0) s_Touches[index] = touch;
            else s_Touches.Add(touch);
        }

        /// <summary>After a frame: a key pressed in it is released, ended touches go, the others stand still.</summary>
        internal static void EndFrame()
        {
            s_KeysUp = s_KeysDown;
            s_KeysDown = new HashSet<KeyCode>();
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            s_FramePositions = s_Touches.ToDictionary(t => t.fingerId, t => t.position);
            for (int i = 0; i < s_Touches.Count; i++)
            {
                var t = s_Touches[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
        }

        internal static void Clear()
        {
            s_KeysDown.Clear();
            s_KeysUp.Clear();
            s_Touches.Clear();
            s_FramePositions.Clear();
            s_Gyro.enabled = false;
        }
    }
}
