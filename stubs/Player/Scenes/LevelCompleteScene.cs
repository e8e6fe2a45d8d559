// Scene LevelComplete: the result of a finished level (LevelCompleteController), its objective circles, medals and leaderboard.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static class LevelCompleteScene
    {
        // Writes on a text what the screen would draw (a medal's sprite, a circle's state), so that `look` shows it.
        private class Shown : MonoBehaviour
        {
            public Text _text;
            public Func<string> _what;
            private void LateUpdate() { _text.text = _what(); }
        }

        public static void Build()
        {
            Kit.Camera();
            Kit.Add<LevelCompleteSetup>("LevelCompleteSetup");
            Transform canvas = Kit.Canvas().transform;
            GameObject screen = Kit.Ui("LevelComplete", canvas);
            LevelCompleteController controller = screen.AddComponent<LevelCompleteController>();
            screen.AddComponent<LevelCompleteAnimationSoundController>();
            Animator animator = screen.AddComponent<Animator>();
            // Unity's Animator has no AddEvent: there, animation events belong to the clips of its
            // controller, each calling a method by name at a time in its clip, while here they are
            // added to the animator itself under a parameter or state name.
            animator.AddEvent("StartNormal", true, 0.1f, "Woosh0Sound");
            animator.AddEvent("StartNormal", true, 0.3f, "Woosh1Sound");
            animator.AddEvent("StartSimple", true, 0.1f, "Woosh0Sound");
            animator.AddEvent("ShowObjectives", true, 0.2f, "RevealObjectivesSound", "Objectives");
            animator.AddEvent("ShowButtons", true, 0f, "Woosh1Sound");
            animator.AddEvent("ShowLeaderboard", true, 0f, "Woosh0Sound");
            animator.AddEvent("MoveDown", true, 0f, "MoveTransitionSound");
            Kit.Set(controller, "_animator", animator);
            Kit.Set(controller, "_timeText", Kit.Text("Time", screen.transform));
            Kit.Set(controller, "_differenceText", Kit.Text("Difference", screen.transform));
            Kit.Set(controller, "_levelNameText", Kit.Text("LevelName", screen.transform));
            Kit.Set(controller, "_levelNumText", Kit.Text("LevelNum", screen.transform));
            Kit.Set(controller, "_medal", Medal("Medal", screen.transform));
            Kit.Set(controller, "_yourBestTimeText", Kit.Text("BestTime", screen.transform));
            Kit.Set(controller, "_yourBestTimeMedal", Medal("BestMedal", screen.transform));
            GameObject next = Kit.Ui("NextMedal", screen.transform);
            Kit.Set(controller, "_nextMedalGO", next);
            Kit.Set(controller, "_nextMedalTimeText", Kit.Text("NextMedalTime", next.transform));
            Kit.Set(controller, "_nextMedalMedal", Medal("NextMedalType", next.transform));
            Kit.Set(controller, "_levelCompleteCircles", new[] { Circle("Coins", screen.transform), Circle("Crystals", screen.transform), Circle("NoSwitch", screen.transform) });
            Kit.Set(controller, "_fireworksPS", Kit.Go("Fireworks", screen.transform));
            Kit.Set(controller, "_fireworksSoundPlayer", Sound("FireworksSound", "Fireworks", false, screen.transform));
            Kit.Set(controller, "_finishedJingleSoundPlayer", Sound("JingleSound", "FinishedJingle", true, screen.transform));

            GameObject board = Kit.Ui("Leaderboard", screen.transform);
            LevelCompleteLeaderboard leaderboard = board.AddComponent<LevelCompleteLeaderboard>();
            Kit.Set(leaderboard, "_leaderboardNamesText", Kit.Text("LeaderboardNames", board.transform));
            Kit.Set(leaderboard, "_leaderboardTimesText", Kit.Text("LeaderboardTimes", board.transform));
            Button friends = Kit.Button("Friends", board.transform, leaderboard.FriendsButtonPressed);
            Button everyone = Kit.Button("Everyone", board.transform, leaderboard.EveryoneButtonPressed);
            friends.gameObject.AddComponent<LeaderBoardButtonEventHandler>();
            everyone.gameObject.AddComponent<LeaderBoardButtonEventHandler>();
            Kit.Set(leaderboard, "_friendsButton", friends);
            Kit.Set(leaderboard, "_everyoneButton", everyone);
            Kit.Set(controller, "_levelCompleteLeaderboard", leaderboard);

            Button restartButton = Kit.Button("Restart", screen.transform, controller.RestartButtonPressed);
            UnityEvent restart = new UnityEvent();
            restart.AddListener(controller.RestartButtonPressed);
            Kit.Set(Kit.Set(screen.AddComponent<OnButtonDown>(), "_buttonName", "Restart"), "_action", restart);
            Button continueButton = Kit.Button("Continue", screen.transform, controller.ContinueButtonPressed);
            // Restart and Continue side by side, the leaderboard's buttons below them (their own moves lead back up).
            board.transform.localPosition = new Vector3(0f, -200f, 0f);
            friends.transform.localPosition = restartButton.transform.localPosition = new Vector3(-200f, 0f, 0f);
            everyone.transform.localPosition = continueButton.transform.localPosition = new Vector3(200f, 0f, 0f);
            Kit.EventSystem(continueButton.gameObject);
        }

        private static Medal Medal(string name, Transform parent)
        {
            Image image = Kit.Image(name, parent);
            Medal medal = image.gameObject.AddComponent<Medal>();
            Kit.Set(medal, "_medalImage", image);
            Kit.Set(medal, "_sprites", Array.ConvertAll(new[] { "Bronze", "Silver", "Gold" }, s => Sprite.Create(new Texture2D(1, 1) { name = s }, new Rect(0, 0, 1, 1), Vector2.zero)));
            Show(image.gameObject.AddComponent<Text>(), () => image.sprite != null ? image.sprite.name : "none");
            return medal;
        }

        private static LevelCompleteCircle Circle(string name, Transform parent)
        {
            GameObject go = Kit.Ui(name, parent);
            LevelCompleteCircle circle = go.AddComponent<LevelCompleteCircle>();
            Animator animator = go.AddComponent<Animator>();
            animator.AddEvent("ShowChameleonInstantly", true, 0f, null, "chameleon");
            animator.AddEvent("ShowChameleonDrop", true, 0f, null, "chameleon dropped");
            animator.AddEvent("ShowLock", true, 0f, null, "locked");
            animator.AddEvent("Unlock", true, 0f, null, "unlocked");
            Kit.Set(circle, "_animator", animator);
            Text progress = Kit.Text(name + "Progress", go.transform);
            HUDFadeText fade = progress.gameObject.AddComponent<HUDFadeText>();
            fade._text = progress;
            fade._canvasGroup = Kit.CanvasGroup(progress.gameObject);
            Kit.Set(circle, "_progressText", fade);
            string[] states = { "chameleon", "chameleon dropped", "locked", "unlocked" };
            Show(go.AddComponent<Text>(), () => Array.Find(states, s => animator.GetCurrentAnimatorStateInfo(0).IsName(s)) ?? "empty");
            return circle;
        }

        private static SingleLongSoundPlayer Sound(string name, string clip, bool autoStart, Transform parent)
        {
            GameObject go = Kit.Ui(name, parent);
            SingleLongSoundPlayer player = go.AddComponent<SingleLongSoundPlayer>();
            Kit.Set(player, "_audioSource", go.AddComponent<AudioSource>());
            Kit.Set(player, "_audioClip", new AudioClip(clip, 3f));
            Kit.Set(player, "_volume", 1f);
            Kit.Set(player, "_autoStart", autoStart);
            return player;
        }

        private static void Show(Text text, Func<string> what)
        {
            Shown shown = text.gameObject.AddComponent<Shown>();
            shown._text = text;
            shown._what = what;
        }
    }
}
