// Stand-in for the Unity engine's Time: the host's frame loop advances it, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        static float s_DeltaTime;
        internal static bool inFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : s_DeltaTime;

        /// <summary>Seconds of frames run, whatever the timeScale (the clock audio plays by).</summary>
        internal static float realtime { get; private set; }

        internal static void BeginFrame(float frameTime)
        {
            s_DeltaTime = frameTime * timeScale;
            realtime += frameTime;
            time += s_DeltaTime;
            timeSinceLevelLoad += s_DeltaTime;
        }

        internal static void LevelLoaded() => timeSinceLevelLoad = 0;

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            time = 0;
            realtime = 0;
            timeSinceLevelLoad = 0;
            s_DeltaTime = 0;
            inFixedStep = false;
        }
    }
}
