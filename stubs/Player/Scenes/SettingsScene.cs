// Scene Settings: the toggles and sliders with their controllers, the buttons wired to SettingsMenuManager,
// and the reset dialogue that its animator's ShowResetDialogue clips show and hide.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class SettingsScene
    {
        // The clips' part that the stand-in animator can't hold: they show and hide the dialogue.
        private class ResetDialogueClip : MonoBehaviour
        {
            public GameObject _dialogue;
            private void ResetDialogueShown() { _dialogue.SetActive(true); }
            private void ResetDialogueHidden() { _dialogue.SetActive(false); }
        }

        private static T Attach<T>(Component control, string field) where T : Component
        {
            return Kit.Set(control.gameObject.AddComponent<T>(), field, control);
        }

        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Ui("Settings", canvas.transform);
            SettingsMenuManager manager = menu.AddComponent<SettingsMenuManager>();
            Animator animator = menu.AddComponent<Animator>();
            Kit.Set(manager, "_animator", animator);
            MenuParts.Music();

            Attach<SoundToggleController>(Kit.Toggle("Sound", menu.transform, true), "_toggle");
            Attach<SoundVolumeSliderController>(Kit.Slider("SoundVolume", menu.transform), "_slider");
            Attach<MusicToggleController>(Kit.Toggle("Music", menu.transform, true), "_toggle");
            Attach<MusicVolumeSliderController>(Kit.Slider("MusicVolume", menu.transform), "_slider");
            Toggle flip = Kit.Toggle("FlipControls", menu.transform);
            FlipControlsToggleController flipController = Attach<FlipControlsToggleController>(flip, "_toggle");
            flip.onValueChanged.AddListener(on => flipController.ToggleValueHasChanged());
            Toggle battery = Kit.Toggle("BatterySaver", menu.transform);
            Kit.Set(Attach<BatterySaverToggleController>(battery, "_toggle"), "_text", Kit.Text("BatterySaverLabel", battery.transform));
            Toggle recording = Kit.Toggle("ScreenRecording", menu.transform);
            ScreenRecordingToggleController recordingController = Attach<ScreenRecordingToggleController>(recording, "_screenRecordingToggle");
            recording.onValueChanged.AddListener(on => recordingController.ScreenRecordingToggleValueHasChanged());
            Attach<GooglePlayToggle>(Kit.Toggle("GooglePlay", menu.transform), "_toggle");

            manager.resetDialogButton = Kit.Button("ResetProgress", menu.transform, manager.ResetProgressButtonPressed);
            Kit.Button("Credits", menu.transform, manager.CreditsButtonPressed);
            Kit.Button("Help", menu.transform, manager.HelpButtonPressed);
            Kit.Button("MoreGames", menu.transform, manager.MoreGamesButtonPressed);
            Kit.Button("Back", menu.transform, manager.BackButtonPressed);
            Kit.Column(menu);

            GameObject dialogue = Kit.Ui("ResetDialogue", canvas.transform);
            Kit.Set(Kit.Text("ResetQuestion", dialogue.transform).gameObject.AddComponent<LocalizedUIText>(), "_key", "SettingsResetProgressQuestion");
            Kit.Button("Yes", dialogue.transform, () => manager.ResetDialogueButtonPressed(true));
            manager.resetCancelButton = Kit.Button("No", dialogue.transform, () => manager.ResetDialogueButtonPressed(false));
            dialogue.transform.localPosition = new Vector3(1000f, 0f, 0f);
            Kit.Column(dialogue);
            dialogue.SetActive(false);
            menu.AddComponent<ResetDialogueClip>()._dialogue = dialogue;
            // Unity's Animator has no AddEvent method. There, animation events belong to an
            // AnimationClip, added with AnimationClip.AddEvent or stored in the clip asset.
            animator.AddEvent("ShowResetDialogue", true, 0f, "ResetDialogueShown");
            animator.AddEvent("ShowResetDialogue", false, 0.3f, "ResetDialogueHidden");
            Kit.EventSystem();
        }
    }
}
