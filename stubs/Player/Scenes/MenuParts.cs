// Pieces shared by the menu scenes: localized labels and labelled buttons, alerts, the chameleon count, the menu music.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static class MenuParts
    {
        private static readonly AudioClip kMenuMusic = new AudioClip("MenuMusic", 60f);

        public static Text Label(string name, Transform parent, string key)
        {
            Text text = Kit.Text(name, parent);
            Kit.Set(text.gameObject.AddComponent<LocalizedUIText>(), "_key", key);
            return text;
        }

        /// <summary>A button with its localized label, both named NAME (`look` shows "NAME: label").</summary>
        public static Button Button(string name, Transform parent, UnityAction onClick, string key)
        {
            Button button = Kit.Button(name, parent, onClick);
            Label(name, button.transform, key);
            return button;
        }

        /// <summary>An alert, hidden until shown: its message, an OK button, and the show/hide clips' events.</summary>
        public static SimpleAlertController Alert(string name, Transform parent, string key)
        {
            GameObject go = Kit.Ui(name, parent);
            SimpleAlertController alert = go.AddComponent<SimpleAlertController>();
            Animator animator = go.AddComponent<Animator>();
            animator.AddEvent("Show", true, 0.3f, "ShowAlerAnimationFinished");
            animator.AddEvent("Show", false, 0.3f, "HideAlertAnimationFinished");
            Kit.Set(alert, "_animator", animator);
            Label("Message", go.transform, key);
            Kit.Set(alert, "_button", Button("OK", go.transform, null, "MenuOK"));
            go.SetActive(false);
            return alert;
        }

        public static ChameleonCountController ChameleonCount(Transform parent)
        {
            Button button = Kit.Button("Chameleons", parent, null);
            ChameleonCountController count = button.gameObject.AddComponent<ChameleonCountController>();
            button.onClick.AddListener(count.ButtonPressed);
            Kit.Set(count, "_animator", button.gameObject.AddComponent<Animator>());
            Kit.Set(count, "_countText", Kit.Text("Chameleons", button.transform));
            return count;
        }

        /// <summary>The menus' music, kept playing from one menu to the next.</summary>
        public static void Music()
        {
            MusicStarter music = Kit.Add<MusicStarter>("Music");
            Kit.Set(music, "_musicAudioClips", new[] { kMenuMusic });
            Kit.Set(music, "_volume", 1f);
            Kit.Set(music, "_startOnlyIfNotAlreadyPlaying", true);
        }
    }

    /// <summary>The Player's part of the level panel prefab: its name, "Level1", ... (the clones share the prefab's), so that
    /// `press Level2/Play` reaches one; and the state clips' hiding of the part that the new one replaces (the stand-in Animator only sends events).</summary>
    public class LevelPanelParts : MonoBehaviour
    {
        private void Start() { name = "Level" + (transform.GetSiblingIndex() + 1); }
        private void HideLocked() { Hide("Locked"); }
        private void HideUnfinished() { Hide("Unfinished"); }

        private void Hide(string part)
        {
            Transform t = transform.Find(part);
            if (t != null)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
