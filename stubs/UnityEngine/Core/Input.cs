// Stand-in for the game engine: input state that the host program or a test sets (keys, buttons,
// axes, touches, mouse buttons), read by the scripts during a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Escape
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static readonly HashSet<string> _held = new HashSet<string>();
        private static HashSet<string> _previous = new HashSet<string>();
        private static HashSet<string> _current = new HashSet<string>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static Touch[] _touches = new Touch[0];
        private static string[] _joystickNames = new string[0];

        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return _touches.Length; } }
        public static Touch[] touches { get { return _touches.ToArray(); } }
        public static Touch GetTouch(int index) { return _touches[index]; }
        public static bool anyKey { get { return _current.Count > 0 || _touches.Length > 0; } }

        #region host
        /// <summary>Holds or releases a key (a KeyCode name) or an input button (Cancel, Submit, ...) from the next frame on.</summary>
        public static void SetHeld(string name, bool held) { if (held) _held.Add(name); else _held.Remove(name); }
        /// <summary>The touches that the next frame sees.</summary>
        public static void SetTouches(params Touch[] touches) { _touches = touches ?? new Touch[0]; }
        /// <summary>The controllers that GetJoystickNames lists (a controller is listed once it has been used).</summary>
        public static void SetJoystickNames(params string[] names) { _joystickNames = names; }

        internal static void Reset()
        {
            _held.Clear();
            _previous.Clear();
            _current.Clear();
            _axes.Clear();
            _touches = new Touch[0];
            _joystickNames = new string[0];
        }

        internal static void BeginFrame()
        {
            _previous = _current;
            _current = new HashSet<string>(_held);
        }
        #endregion

        private static bool Held(string name) { return _current.Contains(name); }
        private static bool Down(string name) { return _current.Contains(name) && !_previous.Contains(name); }

        public static bool GetKey(KeyCode key) { return Held(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
        public static bool GetButton(string buttonName) { return Held(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Down(buttonName); }
        public static bool GetMouseButtonDown(int button) { return Down("Mouse" + button); }
        public static float GetAxis(string axisName) { return _axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        public static string[] GetJoystickNames() { return _joystickNames.ToArray(); }
    }
}
