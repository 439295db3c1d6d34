// Stand-in for Unity's UnityEngine.Time: the game clock, advanced by the frame loop (Engine.Step).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        internal static float fixedTime { get; set; }
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }
        /// <summary>
        /// Unity reports an error for a timeScale outside 0 to 100; this stub stores any value,
        /// negative included.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        internal static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = fixedTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
