// Scene MainMenu: the menu's buttons wired to MainMenuManager, the red skating chameleon, the mountains, the music and its observer's movers.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class MainMenuScene
    {
        // The observer sits on the music's own source, the manager's, which is there once the scene's objects awake.
        private class MusicObserverPlace : MonoBehaviour
        {
            private void Awake()
            {
                GameObject music = PersistentSingleton<MusicManager>.Instance.gameObject;
                if (music.GetComponent<MusicObserver>() == null) music.AddComponent<MusicObserver>();
            }
        }

        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Go("MainMenu", canvas.transform);
            MainMenuManager manager = menu.AddComponent<MainMenuManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            Button start = MenuParts.Button("Start", menu.transform, manager.StartButtonPressed, "MenuStart");
            start.transition = Selectable.Transition.Animation;
            Animator startAnimator = start.gameObject.AddComponent<Animator>();
            // In Animation transition mode, Unity's Button sets triggers on this Animator that are
            // named by its animationTriggers, by default Normal, Highlighted, Pressed and Disabled
            // among others. Only Highlighted and Normal are declared here.
            startAnimator.AddEvent("Highlighted", true, 0f, null);
            startAnimator.AddEvent("Normal", true, 0f, null);
            start.gameObject.AddComponent<BringHighlightToFront>();
            MenuParts.Button("Settings", menu.transform, manager.SettingsButtonPressed, "MenuSettings").transform.localPosition = new Vector3(0f, -100f, 0f);
            Button googlePlay = MenuParts.Button("GooglePlay", menu.transform, manager.GameCenterButtonPressed, "MenuGooglePlay");
            googlePlay.transform.localPosition = new Vector3(0f, -200f, 0f);
            Kit.Set(manager, "_gameCenterButton", googlePlay);
            Kit.EventSystem(start.gameObject);

            GameObject chameleon = Kit.Go("Chameleon");
            Animator animator = chameleon.AddComponent<Animator>();
            animator.AddEvent("SwitchToSkating", true, 0f, null, "Skating");
            PlayerColor color = Kit.Set(chameleon.AddComponent<PlayerColor>(), "_startColor", ChameleonColor.Red);
            chameleon.AddComponent<MainMenuCharacterController>()._playerColor = color;

            BGMountain mountain = Kit.Add<BGMountain>("Mountain");
            mountain._meshTransform = Kit.Go("Mesh", mountain.transform).transform;
            mountain._animationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            MenuParts.Music();
            Kit.Add<MusicObserverPlace>("MusicObserver");
            Kit.Add<SpectrumMover>("SpectrumMover");
            Kit.Add<RMSMove>("RMSMove");
        }
    }
}
