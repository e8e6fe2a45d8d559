// Scene Help: how to play, the support id, and Back to Settings.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class HelpScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Ui("Help", canvas.transform);
            HelpMenuManager manager = menu.AddComponent<HelpMenuManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            Kit.Set(Kit.Text("HelpText", menu.transform).gameObject.AddComponent<LocalizedColorUIText>(), "_key", "HelpText");
            Kit.Text("SupportID", menu.transform).gameObject.AddComponent<SupportID>();
            Button back = Kit.Button("Back", menu.transform, manager.BackButtonPressed);
            Kit.EventSystem(back.gameObject);
        }
    }
}
