// Stand-in for the game engine: Gizmos and GUI (nothing is drawn; controls return what they were
// given), Cursor, and the Android Java bridge (plain default answers).
using System;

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
        public static void Label(Rect position, string text) { }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static bool Button(Rect position, string text) { return false; }
        public static bool RepeatButton(Rect position, string text) { return false; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class AndroidJavaClass : IDisposable
    {
        private readonly string _className;

        public AndroidJavaClass(string className) { _className = className; }

        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }
}
