// Stand-in for the Unity engine (UnityEngine): Time. Scaled and unscaled time, fixed steps.
namespace UnityEngine
{
    /// <summary>
    /// The host sets these clocks each frame; during a fixed step deltaTime and time read the fixed
    /// values instead.
    /// </summary>
    public static class Time
    {
        internal static bool emFixo;
        static float dt, t;

        public static float deltaTime { get => emFixo ? fixedDeltaTime : dt; internal set => dt = value; }
        public static float time { get => emFixo ? fixedTime : t; internal set => t = value; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Zera()
        {
            emFixo = false; dt = 0; t = 0; fixedTime = 0; unscaledDeltaTime = 0;
            realtimeSinceStartup = 0; timeScale = 1f; frameCount = 0; fixedDeltaTime = 0.02f;
        }
    }
}
