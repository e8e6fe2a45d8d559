// Scene Betatest: BetatestManager's four buttons, each going on to the main menu.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class BetatestScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject menu = Kit.Go("Betatest", Kit.Canvas().transform);
            BetatestManager manager = menu.AddComponent<BetatestManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            DemoScene.Button("StartOver", "Start from the beginning", menu.transform, manager.StartFromTheBeginningButtonPressed);
            Button resume = DemoScene.Button("Continue", "Continue", menu.transform, manager.ContinueButtonPressed);
            DemoScene.Button("UnlockAll", "Unlock all", menu.transform, manager.UnlockAllButtonPressed);
            DemoScene.Button("CompleteAll", "Complete all", menu.transform, manager.CompleteAllButtonPressed);
            Kit.Column(menu);
            Kit.EventSystem(resume.gameObject);
        }
    }
}
