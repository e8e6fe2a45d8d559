// Scene MainMenu: the menu's buttons wired to MainMenuManager, and the skating chameleon.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class MainMenuScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Go("MainMenu", canvas.transform);
            MainMenuManager manager = menu.AddComponent<MainMenuManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            Button start = Kit.Button("Start", menu.transform, manager.StartButtonPressed);
            Kit.Button("Settings", menu.transform, manager.SettingsButtonPressed);
            Kit.Set(manager, "_gameCenterButton", Kit.Button("GooglePlay", menu.transform, manager.GameCenterButtonPressed));
            Kit.Set(manager, "_everyplayButton", Kit.Button("Everyplay", menu.transform, manager.EveryplayButtonPressed));
            Kit.EventSystem(start.gameObject);
        }
    }
}
