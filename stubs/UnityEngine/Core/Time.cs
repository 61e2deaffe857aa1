// Stand-in for Unity's Time: advanced by the host's frames (deltaTime = step x timeScale).
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; set; }
        internal static float unscaledTime { get; set; }

        internal static void ResetState()
        {
            deltaTime = time = unscaledDeltaTime = unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
