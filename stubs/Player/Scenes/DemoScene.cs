// Scene Demo: the exhibition demo's menu (DemoMenuManager): any key starts Training; the hidden menu
// (buttons HiddenMenu1 and HiddenMenu2 together) offers Training, Competition and Unlock all.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static class DemoScene
    {
        public static void Build()
        {
            Build(DemoMenuManager.DemoTypeEnum.Desktop);
        }

        internal static void Build(DemoMenuManager.DemoTypeEnum demoType)
        {
            Kit.Camera();
            GameObject menu = Kit.Go("DemoMenu", Kit.Canvas().transform);
            DemoMenuManager manager = menu.AddComponent<DemoMenuManager>();
            GameObject hidden = Kit.Ui("HiddenMenu", menu.transform);
            Button training = Button("Training", "Training", hidden.transform, manager.TrainingButtonPressed);
            Button("Competition", "Competition", hidden.transform, manager.CompetitionButtonPressed);
            Button("UnlockAll", "Unlock all", hidden.transform, manager.UnlockAllButtonPressed);
            Kit.Column(hidden);
            hidden.SetActive(false);
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            Kit.Set(manager, "_prevBestTimeText", Kit.Text("PrevBestTime", menu.transform));
            Kit.Set(manager, "_hideCursor", demoType == DemoMenuManager.DemoTypeEnum.Desktop);
            Kit.Set(manager, "_demoType", demoType);
            Kit.Set(manager, "_hiddenMenu", hidden);
            Kit.Set(manager, "_startNewGameButton", training.gameObject);
            Kit.Set(manager, "_pressAnyKeyGO", Kit.Text("PressAnyKey", menu.transform, "Press any key to start").gameObject);
            Kit.EventSystem();
        }

        /// <summary>A button with a label text of the same name.</summary>
        internal static Button Button(string name, string label, Transform parent, UnityAction onClick)
        {
            Button button = Kit.Button(name, parent, onClick);
            Kit.Text(name, button.transform, label);
            return button;
        }
    }
}
