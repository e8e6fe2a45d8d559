// Scene WorldSelection: a panel per world with its lock prefab, the chameleon count and its alert, the Halloween alert, back.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class WorldSelectionScene
    {
        private const int kNumberOfWorlds = 3;

        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Go("WorldSelection", canvas.transform);
            WorldSelectionManager manager = menu.AddComponent<WorldSelectionManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            ChameleonCountController count = MenuParts.ChameleonCount(menu.transform);
            count.transform.localPosition = new Vector3(0f, 200f, 0f);
            Kit.Set(manager, "_chameleonCountController", count);
            Kit.Set(manager, "_chameleonsCountAlert", MenuParts.Alert("ChameleonsAlert", canvas.transform, "MenuChameleonsAlert"));
            Kit.Set(manager, "_RecommendPlayingWorld1BeforeHalloweenAlert", MenuParts.Alert("HalloweenAlert", canvas.transform, "MenuHalloweenAlert"));

            // The lock prefab: its unlock clip starts when its animator is enabled.
            GameObject lockPrefab = Kit.Ui("WorldLock", null);
            Animator lockAnimator = lockPrefab.AddComponent<Animator>();
            lockAnimator.enabled = false;
            // Unity's Animator has no EntryState or AddStateEvent members. There, the entry state
            // and its timed events come from an animator controller asset and its clips.
            lockAnimator.EntryState = "Unlock";
            lockAnimator.AddStateEvent("Unlock", 0.3f, "UnlockLockSound");
            lockAnimator.AddStateEvent("Unlock", 1f, "UnlockAnimationDidFinish");
            lockPrefab.AddComponent<LevelPanelAnimationSoundController>();
            Kit.Set(lockPrefab.AddComponent<WorldLock>(), "_animator", lockAnimator);
            MenuParts.Label("Lock", lockPrefab.transform, "MenuWorldLocked");
            lockPrefab.SetActive(false);

            var panels = new WorldPanel[kNumberOfWorlds];
            for (int i = 0; i < kNumberOfWorlds; i++)
            {
                int worldNum = i;
                Button button = MenuParts.Button("World" + i, menu.transform, () => manager.WorldButtonPressed(worldNum), "MenuWorld" + i);
                button.transform.localPosition = new Vector3(400f * i, 0f, 0f);
                panels[i] = button.gameObject.AddComponent<WorldPanel>();
                button.gameObject.AddComponent<PulsingSelectableHighlight>();
                Kit.Set(panels[i], "_worldLockPrefab", lockPrefab);
                Kit.Set(panels[i], "_imageTransform", Kit.Image("Image", button.transform).transform);
            }
            Kit.Set(manager, "_worldPanels", panels);
            MenuParts.Button("Back", menu.transform, manager.BackButtonPressed, "MenuBack").transform.localPosition = new Vector3(0f, -300f, 0f);
            Kit.Set(manager, "_eventSystem", Kit.EventSystem(panels[0].gameObject));
            MenuParts.Music();
        }
    }
}
