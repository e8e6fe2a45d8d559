// Scene LevelSelection: the scrolling pages of level panels (the panel prefab and its state parts), the chameleon count, the alerts, back and the page arrows.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class LevelSelectionScene
    {
        public static void Build()
        {
            // The canvas is drawn by this camera: a canvas unit is a screen pixel, as LevelPanel's visibility test needs.
            Camera camera = Kit.Camera();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height * 0.5f;
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Go("LevelSelection", canvas.transform);
            menu.AddComponent<LevelSelectionSetup>();
            LevelSelectionManager manager = menu.AddComponent<LevelSelectionManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());

            GameObject view = Kit.Ui("Pages", menu.transform);
            ((RectTransform)view.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            var container = (RectTransform)Kit.Ui("Levels", view.transform).transform;
            container.pivot = new Vector2(0f, 0.5f);
            container.localPosition = new Vector3(-Screen.width * 0.5f, 0f, 0f);
            ScrollRect scrollRect = view.AddComponent<ScrollRect>();
            scrollRect.content = container;
            scrollRect.vertical = false;
            ScrollController scroll = view.AddComponent<ScrollController>();
            scroll._scrollRect = scrollRect;
            Kit.Set(manager, "_scrollController", scroll);
            Kit.Set(manager, "_scrollPagination", view.AddComponent<ScrollPagination>());
            Kit.Set(manager, "_container", container);
            Kit.Set(manager, "_levelPanelPrefab", PanelPrefab());

            Kit.Set(manager, "_chameleonCountController", MenuParts.ChameleonCount(menu.transform));
            Kit.Set(manager, "_chameleonsCountAlert", MenuParts.Alert("ChameleonsAlert", canvas.transform, "MenuChameleonsAlert"));
            Kit.Set(manager, "_needChameleonsToUnlockAlert", MenuParts.Alert("NeedChameleonsAlert", canvas.transform, "MenuNeedChameleonsAlert"));
            Kit.Set(manager, "_simpleUnlockAlert", MenuParts.Alert("LockedAlert", canvas.transform, "MenuLockedAlert"));
            manager.backButton = MenuParts.Button("Back", menu.transform, manager.BackButtonPressed, "MenuBack").gameObject;
            manager.backButton.AddComponent<BackButtonMoveHandler>().canvas = menu;
            MenuParts.Button("Left", menu.transform, manager.LeftButtonPressed, "MenuPrevious");
            MenuParts.Button("Right", menu.transform, manager.RightButtonPressed, "MenuNext");
            Kit.Set(manager, "_eventSystem", Kit.EventSystem(menu).gameObject);
            MenuParts.Music();
        }

        // The panel prefab and the parts it instantiates, under an inactive holder.
        private static GameObject PanelPrefab()
        {
            Transform prefabs = Kit.Go("Prefabs").transform;
            prefabs.gameObject.SetActive(false);
            GameObject go = Kit.Ui("LevelPanel", prefabs);
            LevelPanel panel = go.AddComponent<LevelPanel>();
            Animator animator = go.AddComponent<Animator>();
            // Unity's Animator has no AddEvent method. In Unity, these callbacks would be
            // animation events in the clips this Animator plays. Each event calls the named method
            // on the components of this object, such as HideLocked on LevelPanelParts.
            animator.AddEvent("Unlock", true, 0.3f, "UnlockLockSound");
            animator.AddEvent("Unlock", true, 0.6f, "HideLocked");
            animator.AddEvent("Unlock", true, 0.8f, "TransitionDidFinish");
            animator.AddEvent("FinishLevel", true, 0.1f, "Woosh0Sound");
            animator.AddEvent("FinishLevel", true, 0.5f, "RevealObjectivesSound");
            animator.AddEvent("FinishLevel", true, 0.5f, "HideUnfinished");
            animator.AddEvent("FinishLevel", true, 1f, "TransitionDidFinish");
            animator.AddEvent("FinishTutorial", true, 0.1f, "Woosh1Sound");
            animator.AddEvent("FinishTutorial", true, 0.3f, "HideUnfinished");
            animator.AddEvent("FinishTutorial", true, 0.6f, "TransitionDidFinish");
            go.AddComponent<LevelPanelAnimationSoundController>();
            go.AddComponent<LevelPanelParts>();
            Kit.Set(panel, "_levelStateAnimator", animator);
            Kit.Set(panel, "_backgroundCanvasGroup", Kit.CanvasGroup(Kit.Button("Play", go.transform, panel.MainButtonPressed).gameObject));
            Text levelName = Kit.Text("Name", go.transform);
            levelName.gameObject.AddComponent<LocalizedUITextFont>();
            Kit.Set(panel, "_levelNameText", levelName);
            Kit.Set(panel, "_levelNumberText", Kit.Text("Number", go.transform));
            Kit.Set(panel, "_tutorialIndicatorGO", MenuParts.Label("Tutorial", go.transform, "MenuTutorial").gameObject);

            GameObject locked = Kit.Ui("Locked", prefabs);
            LevelPanelLocked lockedPart = locked.AddComponent<LevelPanelLocked>();
            Kit.Set(lockedPart, "_text", Kit.Text("ChameleonsToUnlock", locked.transform));
            Kit.Set(lockedPart, "_chameleonImageGO", Kit.Image("Chameleon", locked.transform).gameObject);
            Kit.Set(lockedPart, "_lockImageGO", MenuParts.Label("Lock", locked.transform, "MenuLevelLocked").gameObject);
            Kit.Set(panel, "_lockedPrefab", locked);

            GameObject unfinished = Kit.Ui("Unfinished", prefabs);
            Kit.Set(unfinished.AddComponent<LevelPanelUnfinished>(), "_progressCircleImage", Kit.Image("Progress", unfinished.transform));
            Kit.Set(panel, "_unfinishedPrefab", unfinished);

            GameObject finished = Kit.Ui("Finished", prefabs);
            LevelPanelFinished finishedPart = finished.AddComponent<LevelPanelFinished>();
            Animator objectives = finished.AddComponent<Animator>();
            for (int i = 0; i < LevelDynamicData.kNumberOfObjectives; i++)
            {
                objectives.AddEvent("Objective" + i + "Pop", true, 0.1f, "Objective" + i + "Sound");
                objectives.AddEvent("Objective" + i + "Pop", true, 0.4f, "TransitionDidFinish");
            }
            finished.AddComponent<LevelPanelAnimationSoundController>();
            Kit.Set(finishedPart, "_animator", objectives);
            Kit.Set(finishedPart, "_timeText", Kit.Text("Time", finished.transform));
            Image medalImage = Kit.Image("Medal", finished.transform);
            Medal medal = Kit.Set(medalImage.gameObject.AddComponent<Medal>(), "_medalImage", medalImage);
            Kit.Set(medal, "_sprites", new[] { Sprite("Bronze"), Sprite("Silver"), Sprite("Gold") });
            Kit.Set(finishedPart, "_medal", medal);
            Kit.Set(panel, "_finishedLevelPrefab", finished);
            Kit.Set(panel, "_finishedTutorialPrefab", MenuParts.Label("Done", prefabs, "MenuTutorialDone").gameObject);

            GameObject board = Kit.Ui("Leaderboard", prefabs);
            LevelPanelLeaderboard leaderboard = board.AddComponent<LevelPanelLeaderboard>();
            Animator boardAnimator = board.AddComponent<Animator>();
            boardAnimator.AddEvent("ShowLeaderboard", true, 0.5f, "ShowAnimationDidFinish");
            Kit.Set(leaderboard, "_animator", boardAnimator);
            Kit.Set(leaderboard, "_canvasGroup", Kit.CanvasGroup(board));
            Kit.Set(leaderboard, "_leaderboardNamesText", Kit.Text("Names", board.transform));
            Kit.Set(leaderboard, "_leaderboardTimesText", Kit.Text("Times", board.transform));
            Kit.Set(leaderboard, "_friendsButton", Kit.Button("Friends", board.transform, leaderboard.FriendsButtonPressed));
            Kit.Set(leaderboard, "_everyoneButton", Kit.Button("Everyone", board.transform, leaderboard.EveryoneButtonPressed));
            Kit.Button("LeaderboardButton", board.transform, leaderboard.LeaderboardButtonPressed).gameObject.AddComponent<LeaderBoardButtonEventHandler>();
            Kit.Set(panel, "_leaderboardPrefab", board);
            return go;
        }

        private static Sprite Sprite(string name)
        {
            // Each medal sprite wraps a blank 1×1 texture that carries only its name. In Unity's
            // Sprite.Create, a pivot of Vector2.zero is the sprite's bottom-left corner.
            return UnityEngine.Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0f, 0f, 1f, 1f), Vector2.zero);
        }
    }
}
