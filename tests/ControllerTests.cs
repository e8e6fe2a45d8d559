// J19 controller navigation, J20 demo and betatest menus, J21 tool scenes.
using System;
using System.Linq;
using Player;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

public class ControllerTests : GameTest
{
    // The pad control pressed that many times, a frame's pause after each.
    private static string[] Pad(string control, int times = 1)
    {
        // Each press is followed by a 0.1 s wait, so presses are not read as one. The same two
        // strings repeat `times` times and are flattened: Pad("DPadUp", 3) gives "pad DPadUp",
        // "wait 0.1" three times, six commands in all. A `times` of 0 gives an empty array.
        return Enumerable.Repeat(new[] { "pad " + control, "wait 0.1" }, times).SelectMany(c => c).ToArray();
    }

    [Fact]
    public void PadTakesTheMenuSelectionMovesSubmitsAndCancelsAndATouchHandsItBack()
    {
        Open("MainMenu");
        Run("wait 0.5", "pad DPadDown", "wait 0.1");
        Assert.Contains("selected: GooglePlay", Look());
        // No wait follows this press, so the selection must already have moved when Look reads it.
        Run("pad DPadUp");
        Assert.Contains("selected: Settings", Look());
        // The left stick moves the selection the same way the d-pad does.
        Run("pad LeftStickDown", "wait 0.1");
        Assert.Contains("selected: GooglePlay", Look());
        Run("pad LeftStickUp", "wait 0.1");
        // A touch switches the scheme to Touch and clears the selection, as the next two asserts
        // check.
        Run("touch left", "wait 0.1");
        Assert.Equal(InputModuleSelector.ControlScheme.Touch, InputModuleSelector.scheme);
        Assert.Contains("selected: none", Look());

        // After the touch, pad presses take the selection back. Action1 here starts nothing,
        // because Start is only pressed at 530.
        Run("pad Action1", "wait 0.1", "pad DPadUp", "wait 0.1", "pad DPadUp", "wait 0.1");
        Assert.Contains("selected: Start", Look());
        // This pins Start's place among its siblings.
        Assert.Equal(1, Commands.Find<Transform>("MainMenu/Start").GetSiblingIndex());
        Run("pad Action1", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        Run("wait 1", "pad DPadRight", "wait 0.1");
        // After Right, World1 is enlarged to 1.5 while World0 stays at 1. The assert compares both
        // scales as one tuple.
        Assert.Equal((1f, 1.5f), (Commands.Find<Transform>("World0").localScale.x, Commands.Find<Transform>("World1").localScale.x));
        Run(Pad("DPadLeft"));
        Assert.Contains("selected: World0", Look());
        Run(Pad("DPadDown"));
        Assert.Contains("selected: Back", Look());

        // Settings stand one a row: the first press selects ResetProgress, then up from it Left lowers the selected slider, Action1 switches a toggle, Back leaves.
        Open("Settings");
        Run("wait 0.5");
        Run(Pad("DPadUp", 6));
        // A Left on a slider steps it by a tenth of its range (Slider.OnMove), not to the next
        // control.
        Run(Pad("DPadLeft"));
        Assert.Contains("MusicVolume: 0.3", Look());
        Run(Pad("DPadUp"));
        // Action1 submits the toggle, and Toggle.OnSubmit flips isOn.
        Run(Pad("Action1"));
        Assert.Contains("Music: off", Look());
        // Ten presses go past the last control, so they end on Back however many rows lie below.
        Run(Pad("DPadDown", 10));
        Run("pad Action1", "wait 1");
        Assert.Equal("MainMenu", Scene);
        // On MainMenu, Action2 asks the engine to quit rather than loading a scene.
        Run("wait 0.1", "pad Action2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PadPagesTheLevelSelectionItsLeaderboardButtonAndTheLevelsControllerPartsWork()
    {
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.None, 0, 0, false);
        Open("LevelSelection");
        // The second Right has a longer wait, giving the page change time to finish before
        // CurrentPage is read.
        Run("wait 1.5", "pad DPadRight", "wait 0.1", "pad DPadRight", "wait 0.5");
        Assert.Equal(1, Object.FindObjectOfType<ScrollPagination>().CurrentPage);
        Run("pad DPadLeft", "wait 0.5", "pad DPadLeft", "wait 0.1");
        Assert.Contains("selected: Back", Look());
        // Action2 leaves LevelSelection for WorldSelection here, whichever control is selected
        // after the Right.
        Run("pad DPadRight", "wait 0.1", "pad Action2", "wait 1");
        Assert.Equal("WorldSelection", Scene);

        // Entered by touch: the leaderboard button of a finished level hands a move on to the pages.
        InputModuleSelector.scheme = InputModuleSelector.ControlScheme.Touch;
        GameDataManager data = GameDataManager.Instance;
        // Both the stored and the presented data of level (0, 3) are set. The scene is then
        // reloaded with LoadSceneNow, so the new setup and data take effect.
        data.SetLevelDynamicDataForCurrentPlayer(0, 3, new LevelDynamicData(true, 1f, false, false, false, 20f));
        data.SetPresentedLevelDynamicDataForCurrentPlayer(0, 3, new LevelDynamicData(true, 1f, false, false, false, 20f));
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.None, 0, 3, false);
        Engine.LoadSceneNow("LevelSelection");
        Run("wait 1.5", "pad DPadDown", "wait 0.1", "pad DPadDown", "wait 0.1");
        Assert.Contains("selected: LeaderboardButton", Look());
        // The move is passed on from the leaderboard button to the pagination, which ends on page
        // 4.
        Run("pad DPadRight", "wait 0.5");
        Assert.Equal(4, Object.FindObjectOfType<ScrollPagination>().CurrentPage);

        // In a level the pad has its own Continue, the pause button is for touch, a tutorial's Close is selected, Home is reached.
        Play(0, 1);
        Run("pad DPadUp", "wait 1");
        Assert.Contains("selected: Close", Look());
        Run("pad Action1", "wait 0.5");
        Assert.DoesNotContain(Look(), l => l.StartsWith("PickupsText"));
        // Reloading the level under the pad scheme must leave out the touch Pause button.
        Engine.LoadSceneNow("World0Level1");
        Assert.Null(Commands.Find<Button>("Pause"));
        Run("wait 1.5", "pad Action1", "wait 0.5", "pad Action2", "wait 0.6");
        Assert.Contains("selected: ControllerContinue", Look());
        // Three Ups from ControllerContinue reach the button whose Action1 loads LevelSelection.
        Run(Pad("DPadUp", 3));
        Run("pad Action1", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        // The touch switches the scheme back, so the reloaded level shows Pause again.
        Run("touch left", "wait 0.1");
        Engine.LoadSceneNow("World0Level1");
        Assert.NotNull(Commands.Find<Button>("Pause"));

        // On LevelComplete, entered by touch, the leaderboard's buttons stand below Restart and Continue and Left hands on to Restart; the Restart input button restarts the level.
        Run("wait 1", "press Close", "wait 0.5");
        JumpToTheFinish();
        Run("wait 2");
        // These four presses trace the LevelComplete layout: down, left, down onto Friends, then
        // left onto Restart.
        Run(Pad("DPadDown"));
        Run(Pad("DPadLeft"));
        Run(Pad("DPadDown"));
        Assert.Contains("selected: Friends", Look());
        Run(Pad("DPadLeft"));
        Assert.Contains("selected: Restart", Look());
        // The Restart key acts without Restart being pressed as a button.
        Run("key Restart", "wait 1");
        Assert.Equal("World0Level1", Scene);

        // The rate request: Down from Rate to AskLater, which goes on.
        RateOnTheAppStoreMenuSetup.Setup("LevelSelection");
        Engine.LoadSceneNow("RateOnTheAppStore");
        // The scene loaded afterwards is the one passed to RateOnTheAppStoreMenuSetup.Setup.
        Run(Pad("DPadDown"));
        Run("pad Action1", "wait 1");
        Assert.Equal("LevelSelection", Scene);
        // No error may be logged anywhere in the whole run.
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void DemoStartsTrainingCompetitionAndUnlockAllAndIdleOrRestartReturnsToIt()
    {
        const string kBest = "PrevBestTime: Previous Game \"Mind The Gap\" Level Best Time:\n42.500";
        Open("Demo");
        GameDataManager data = GameDataManager.Instance;
        // A best time of 42.5 for level (0, 7) must show as 42.500 in kBest. Demo is reloaded so
        // that it reads this data.
        data.SetLevelDynamicDataForCurrentPlayer(0, 7, new LevelDynamicData(true, 1f, false, false, false, 42.5f));
        Engine.LoadSceneNow("Demo");
        Run("wait 0.1");
        Assert.Contains(kBest, Look());
        Run("key Space", "wait 0.5");
        Assert.Equal("World0Level0", Scene);
        // Starting the demo leaves level (0, 7) unfinished.
        Assert.False(data.LevelDynamicDataForCurrentPlayer(0, 7).IsFinished);
        // Counting from Space: after 0.5 + 39.5 = 40 s the level still runs, and by 41 s it is
        // back on Demo. The "look" command writes kBest to Output.
        Run("wait 39.5");
        Assert.Equal("World0Level0", Scene);
        Run("wait 1", "look");
        Assert.Equal("Demo", Scene);
        Assert.Contains(kBest, Output);

        // The hidden menu takes both of its buttons together: one alone opens nothing.
        Run("key HiddenMenu1", "wait 0.1");
        Assert.DoesNotContain(Look(), l => l.StartsWith("Competition"));
        // Both hidden keys are held in one command, then Competition is pressed.
        Run("key HiddenMenu1 HiddenMenu2", "press Competition", "wait 0.5");
        Assert.Equal("HintMenu", Scene);
        Assert.Equal(3, data.LevelDynamicDataForCurrentPlayer(1, 15).NumberOfCompletedObjectives);
        // Restart returns to the demo first, so the hidden menu can be opened again for UnlockAll.
        // UnlockAll finishes levels with 0 objectives, while Betatest's CompleteAll gives 3.
        Run("key Restart", "wait 0.1", "key HiddenMenu1 HiddenMenu2", "press UnlockAll", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        LevelDynamicData unlocked = data.LevelDynamicDataForCurrentPlayer(2, 3);
        Assert.True(unlocked.IsFinished);
        Assert.Equal(0, unlocked.NumberOfCompletedObjectives);

        Open("Betatest");
        Run("press CompleteAll", "wait 0.5");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(3, GameDataManager.Instance.LevelDynamicDataForCurrentPlayer(2, 3).NumberOfCompletedObjectives);

        // On touch devices a four-finger hold of 2 s goes to the mobile demo's menu.
        Open("MobileDemo");
        Run("key Submit", "wait 0.5", "touch left 1 4", "touch left 2.5 3");
        Assert.Equal("World0Level0", Scene);
        // Only Output written after this index is searched, so earlier scene lines cannot satisfy
        // the assert.
        int from = Output.Count;
        Run("touch left 2.5 4");
        Assert.Contains("scene: MobileDemo", Output.Skip(from));
    }

    [Fact]
    public void EditorCameraPansAndCoastsInsideItsBoxAndIconCameraOrbitsItsTarget()
    {
        Open("LevelEditor");
        Transform camera = Camera.main.transform;
        // The drag alone moves x into 12..15. The 1.5 s wait then shows the camera coasting more
        // than 4 further.
        Run("wait 0.1", "drag Editor -300 0");
        float panned = camera.position.x;
        Assert.InRange(panned, 12f, 15f);
        Run("wait 1.5");
        Assert.True(camera.position.x > panned + 4f);
        // A far downward drag leaves y held at 50 and z at -10.
        Run("drag Editor 0 -5000", "wait 2");
        Assert.Equal(new Vector3(camera.position.x, 50f, -10f), camera.position);
        // Pinching moves the camera forward along z.
        Run("pinch Editor 1.5", "wait 0.5");
        Assert.True(camera.position.z > -10f);

        Open("IconCreator");
        camera = Camera.main.transform;
        Run("slide Rotation 1.5708", "wait 0.1");
        Assert.True(Vector3.Distance(new Vector3(0.3f, 0f, 0f), camera.position) < 0.001f);
        Assert.True(Vector3.Distance(Vector3.left, camera.forward) < 0.001f);
        Run("slide TimeScale 0.25", "wait 0.1");
        Assert.Equal(0.25f, Time.timeScale);
        // A time step sets timeScale to 0.05 for one frame; after the next wait it is 0.
        Run("press TimeStepForward");
        Assert.Equal(0.05f, Time.timeScale);
        Run("wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        // Play sets 0.5, not the 0.25 the slider was given.
        Run("press Play", "wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
    }
}
