// Stand-in of the Unity engine, written for this game: the clock that EngineLoop.Tick advances.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_FixedTime, s_RealTime;
        internal static bool s_InFixedStep;
        internal static int s_FrameCount;

        /// <summary>Seconds of game time since the start; during FixedUpdate, the fixed step's time.</summary>
        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        /// <summary>Game seconds of this frame (timeScale applied); during FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }

        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedTime { get { return s_FixedTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_FrameCount; } }

        /// <summary>Seconds since the start, counted from the frames' real lengths as given to the loop.</summary>
        public static float realtimeSinceStartup { get { return s_RealTime; } }
    }
}
