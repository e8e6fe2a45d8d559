// Stand-in for the game engine: the clocks, advanced by the engine's frames.
namespace UnityEngine
{
    public static class Time
    {
        private static float _time, _deltaTime, _unscaledTime, _unscaledDeltaTime, _realtime, _levelLoadTime, _fixedTime;
        private static bool _inFixedStep;
        private static float _timeScale = 1f;

        public static float time { get { return _inFixedStep ? _fixedTime : _time; } }
        public static float deltaTime { get { return _inFixedStep ? fixedDeltaTime : _deltaTime; } }
        public static float unscaledTime { get { return _unscaledTime; } }
        public static float unscaledDeltaTime { get { return _unscaledDeltaTime; } }
        public static float realtimeSinceStartup { get { return _realtime; } }
        public static float timeSinceLevelLoad { get { return time - _levelLoadTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }

        internal static void Reset()
        {
            _time = _deltaTime = _unscaledTime = _unscaledDeltaTime = _realtime = _levelLoadTime = _fixedTime = 0f;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            _inFixedStep = false;
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            frameCount++;
            _unscaledDeltaTime = unscaledDelta;
            _unscaledTime += unscaledDelta;
            _realtime += unscaledDelta;
            _deltaTime = unscaledDelta * _timeScale;
            _time += _deltaTime;
        }

        internal static void BeginFixedStep() { _fixedTime += fixedDeltaTime; _inFixedStep = true; }
        internal static void EndFixedStep() { _inFixedStep = false; }
        internal static void LevelLoaded() { _levelLoadTime = _time; }
    }
}
