// The host program that plays the engine's part: it starts the game at scene Intro and reads
// commands, one a line, from standard input; at the end of input it quits the application.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            string language = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
            SystemLanguage systemLanguage = SystemLanguage.English;
            if (!string.IsNullOrEmpty(language) && !Enum.TryParse(language, true, out systemLanguage))
            {
                Console.WriteLine("unknown GAME_LANGUAGE " + language + ", using English");
                systemLanguage = SystemLanguage.English;
            }
            string scene = Environment.GetEnvironmentVariable("GAME_SCENE");
            Game.Reset(string.IsNullOrEmpty(dataPath) ? "save" : dataPath, systemLanguage);
            if (!string.IsNullOrEmpty(scene) && !Engine.HasScene(scene))
            {
                Console.WriteLine("unknown GAME_SCENE " + scene + ", starting at Intro");
                scene = null;
            }
            Engine.LoadSceneNow(string.IsNullOrEmpty(scene) ? "Intro" : scene);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Commands.Execute(line);
            }
            Application.Quit();
            return 0;
        }
    }
}
