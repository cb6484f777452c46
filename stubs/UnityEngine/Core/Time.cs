// A stand-in for the Unity engine: Time, advanced by Host.Step.
namespace UnityEngine
{
    public static class Time
    {
        static float m_DeltaTime;
        internal static bool inFixedStep;
        internal static float fixedAccumulator;

        // the frame's step times timeScale; fixedDeltaTime inside FixedUpdate and physics
        public static float deltaTime => inFixedStep ? fixedDeltaTime : m_DeltaTime;
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            // There is no cap here, so a large dt runs every fixed step that fits. Unity limits a
            // frame's deltaTime to Time.maximumDeltaTime.
            m_DeltaTime = dt * timeScale;
            time += m_DeltaTime;
            fixedAccumulator += m_DeltaTime;
        }

        internal static void Reset()
        {
            m_DeltaTime = unscaledDeltaTime = time = unscaledTime = fixedAccumulator = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}
