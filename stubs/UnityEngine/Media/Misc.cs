// Stand-in for the game engine: Gizmos and GUI (nothing is drawn; controls return what they were
// given unless the host moved or pressed them), Cursor, and the Android Java bridge (plain default answers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        private static string _label;

        /// <summary>Host: a user moving the slider that follows a label (by the label's text) or pressing a button (by its text); the next OnGUI sees it once.</summary>
        public static readonly Dictionary<string, float> MovedSliders = new Dictionary<string, float>();
        public static readonly HashSet<string> PressedButtons = new HashSet<string>();

        static GUI() { Engine.ResetEvent += () => { MovedSliders.Clear(); PressedButtons.Clear(); }; }

        public static void Label(Rect position, string text) { _label = text; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float moved;
            return _label != null && MovedSliders.Remove(_label, out moved) ? Mathf.Clamp(moved, leftValue, rightValue) : value;
        }
        public static bool Button(Rect position, string text) { return PressedButtons.Remove(text); }
        public static bool RepeatButton(Rect position, string text) { return PressedButtons.Remove(text); }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
}
