// Engine stand-in: game time, which moves only when EngineHost runs a frame.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            time += deltaTime;
            // Moves only by frame steps, so it stays fixed within a frame; Unity's follows the
            // real clock.
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            unscaledDeltaTime = 0;
            realtimeSinceStartup = 0;
            frameCount = 0;
            scale = 1f;
        }
    }
}
