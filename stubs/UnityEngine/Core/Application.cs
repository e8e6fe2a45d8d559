// Stand-in for the game engine: the application's settings and its quit, set up by the host.
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        private static string _persistentDataPath;

        public static string persistentDataPath { get { return _persistentDataPath; } }
        public static SystemLanguage systemLanguage { get; private set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;

        internal static void Setup(string dataPath, SystemLanguage language)
        {
            _persistentDataPath = Path.GetFullPath(dataPath);
            Directory.CreateDirectory(_persistentDataPath);
            systemLanguage = language;
        }

        public static void Quit() { Engine.Quit(); }

        /// <summary>
        /// Only logs the address; Unity opens it in the system's default browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }
}
