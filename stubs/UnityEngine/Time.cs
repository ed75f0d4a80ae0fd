// Stands in for the Unity engine: Time, advanced by the frame loop.
namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_Unscaled, s_DeltaTime;
        internal static float s_FixedTime, s_LevelLoadTime;
        internal static bool s_InFixed;
        static int s_FrameCount;

        public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
        /// <summary>
        /// Gives the raw frame step, while Unity smooths this value over several frames.
        /// </summary>
        public static float smoothDeltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Sums only the steps passed to Advance, while Unity measures real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Unscaled; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_FrameCount; } }

        internal static void Advance(float dt)
        {
            s_FrameCount++;
            s_Unscaled += dt;
            s_DeltaTime = dt * timeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_Unscaled = s_DeltaTime = s_FixedTime = s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
        }
    }
}
