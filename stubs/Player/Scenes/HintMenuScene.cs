// Scene HintMenu: the hint that HintMenuSetup names, and OK that goes on to the level.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class HintMenuScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject menu = Kit.Go("HintMenu", Kit.Canvas().transform);
            menu.AddComponent<HintMenuSetup>();
            HintMenuManager manager = menu.AddComponent<HintMenuManager>();
            manager._animator = menu.AddComponent<Animator>();
            manager._speedUpPickupsHint = MenuParts.Label("SpeedUpPickupsHint", menu.transform, "MenuHintSpeedUpPickups").gameObject;
            manager._lateSolorSwitchHint = MenuParts.Label("LateColorSwitchHint", menu.transform, "MenuHintLateColorSwitch").gameObject;
            manager._speedUpPickupsHint.SetActive(false);
            manager._lateSolorSwitchHint.SetActive(false);
            Kit.EventSystem(MenuParts.Button("OK", menu.transform, manager.OkButtonPressed, "MenuOK").gameObject);
        }
    }
}
