// The content of every scene the game loads, registered under the scene's name.
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        /// <summary>
        /// Unity loads a scene from a scene asset in the build settings, while here each name maps
        /// to a method that builds that scene's objects in code.
        /// </summary>
        public static void RegisterAll()
        {
            Engine.RegisterScene("Intro", IntroScene.Build);
            Engine.RegisterScene("MainMenu", MainMenuScene.Build);
            Engine.RegisterScene("WorldSelection", WorldSelectionScene.Build);
            Engine.RegisterScene("LevelSelection", LevelSelectionScene.Build);
            Engine.RegisterScene("HintMenu", HintMenuScene.Build);
            Engine.RegisterScene("LevelComplete", LevelCompleteScene.Build);
            Engine.RegisterScene("Settings", SettingsScene.Build);
            Engine.RegisterScene("Credits", CreditsScene.Build);
            Engine.RegisterScene("Help", HelpScene.Build);
            Engine.RegisterScene("RateOnTheAppStore", RateOnTheAppStoreScene.Build);
            Engine.RegisterScene("Demo", DemoScene.Build);
            Engine.RegisterScene("MobileDemo", MobileDemoScene.Build);
            Engine.RegisterScene("Betatest", BetatestScene.Build);
            // Tool scenes that no scene of the game loads.
            Engine.RegisterScene("LevelEditor", LevelEditorScene.Build);
            Engine.RegisterScene("IconCreator", IconCreatorScene.Build);

            GameStaticData data = Resources.Load<GameStaticData>("GameStaticData");
            for (int worldNum = 0; worldNum < data.Worlds.Length; ++worldNum)
            {
                for (int levelNum = 0; levelNum < data.Worlds[worldNum].Levels.Length; ++levelNum)
                {
                    LevelStaticData level = data.Worlds[worldNum].Levels[levelNum];
                    int w = worldNum, l = levelNum;
                    Engine.RegisterScene(level.SceneName, () => LevelScene.Build(w, l, level));
                }
            }
        }
    }
}
