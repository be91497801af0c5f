// Stand-in for UnityEngine.Time: game time advanced by the host's frame loop, one fixed frame length per frame.
namespace UnityEngine
{
    public static class Time
    {
        private static float _frameDelta;
        private static bool _inFixed;

        /// <summary>
        /// Inside FixedUpdate this keeps the frame's value, while Unity returns fixedTime there.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float deltaTime => _inFixed ? fixedDeltaTime : _frameDelta * timeScale;

        internal static void Advance(float delta)
        {
            _frameDelta = delta;
            unscaledTime += delta;
            time += delta * timeScale;
            frameCount++;
        }

        internal static void BeginFixed()
        {
            _inFixed = true;
            fixedTime += fixedDeltaTime;
        }

        internal static void EndFixed() => _inFixed = false;

        internal static void Reset()
        {
            time = unscaledTime = fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            _frameDelta = 0f;
        }
    }
}
