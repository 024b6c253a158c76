// Stand-in of the Unity engine, written for this game: the clock that EngineLoop.Tick advances.
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_FixedTime, s_RealTime;
        internal static bool s_InFixedStep;
        internal static int s_FrameCount;

        /// <summary>Seconds of game time since the start; during FixedUpdate, the fixed step's time.</summary>
        public static float time { get { return s_InFixedStep ? s_FixedTime : s_Time; } }

        /// <summary>Seconds of this frame; during FixedUpdate, fixedDeltaTime.</summary>
        public static float deltaTime { get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; } }

        public static float fixedDeltaTime { get { return 0.02f; } }

        /// <summary>Seconds since the start, counted from the frames' lengths as given to the loop.</summary>
        public static float realtimeSinceStartup { get { return s_RealTime; } }
    }
}
