// J19 controller navigation, J20 demo and betatest menus, J21 tool scenes.
using System;
using Player;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

public class ControllerTests : GameTest
{
    [Fact]
    public void PadTakesTheMenuSelectionMovesSubmitsAndCancelsAndATouchHandsItBack()
    {
        Open("MainMenu");
        Run("wait 0.5", "pad DPadDown", "wait 0.1");
        Assert.Contains("selected: GooglePlay", Look());
        Run("pad DPadUp");
        Assert.Contains("selected: Settings", Look());
        Run("touch left", "wait 0.1");
        Assert.Equal(InputModuleSelector.ControlScheme.Touch, InputModuleSelector.scheme);
        Assert.Contains("selected: none", Look());

        Run("pad Action1", "wait 0.1", "pad DPadUp", "wait 0.1", "pad DPadUp");
        Assert.Contains("selected: Start", Look());
        Run("pad Action1", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        Open("MainMenu");
        Run("wait 0.1", "pad Action2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PadPagesTheLevelSelectionAndLeftOfTheFirstPageSelectsBack()
    {
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.None, 0, 0, false);
        Open("LevelSelection");
        Run("wait 1.5", "pad DPadRight", "wait 0.1", "pad DPadRight", "wait 0.5");
        Assert.Equal(1, Object.FindObjectOfType<ScrollPagination>().CurrentPage);
        Run("pad DPadLeft", "wait 0.5", "pad DPadLeft", "wait 0.1");
        Assert.Contains("selected: Back", Look());
        Run("pad DPadRight", "wait 0.1", "pad Action2", "wait 1");
        Assert.Equal("WorldSelection", Scene);
    }

    [Fact]
    public void DemoStartsTrainingCompetitionAndUnlockAllAndIdleOrRestartReturnsToIt()
    {
        const string kBest = "PrevBestTime: Previous Game \"Mind The Gap\" Level Best Time:\n42.500";
        Open("Demo");
        GameDataManager data = GameDataManager.Instance;
        data.SetLevelDynamicDataForCurrentPlayer(0, 7, new LevelDynamicData(true, 1f, false, false, false, 42.5f));
        Engine.LoadSceneNow("Demo");
        Run("wait 0.1");
        Assert.Contains(kBest, Look());
        Run("key Space", "wait 0.5");
        Assert.Equal("World0Level0", Scene);
        Assert.False(data.LevelDynamicDataForCurrentPlayer(0, 7).IsFinished);
        Run("wait 39.5");
        Assert.Equal("World0Level0", Scene);
        Run("wait 1", "look");
        Assert.Equal("Demo", Scene);
        Assert.Contains(kBest, Output);

        Run("key HiddenMenu1", "press Competition", "wait 0.5");
        Assert.Equal("HintMenu", Scene);
        Assert.Equal(3, data.LevelDynamicDataForCurrentPlayer(1, 15).NumberOfCompletedObjectives);
        Run("key Restart", "wait 0.1", "key HiddenMenu1", "press UnlockAll", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        LevelDynamicData unlocked = data.LevelDynamicDataForCurrentPlayer(2, 3);
        Assert.True(unlocked.IsFinished);
        Assert.Equal(0, unlocked.NumberOfCompletedObjectives);

        Open("Betatest");
        Run("press CompleteAll", "wait 0.5");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(3, GameDataManager.Instance.LevelDynamicDataForCurrentPlayer(2, 3).NumberOfCompletedObjectives);
    }

    [Fact]
    public void EditorCameraPansAndCoastsInsideItsBoxAndIconCameraOrbitsItsTarget()
    {
        Open("LevelEditor");
        Transform camera = Camera.main.transform;
        Run("wait 0.1", "drag Editor -300 0");
        float panned = camera.position.x;
        Assert.InRange(panned, 12f, 15f);
        Run("wait 1.5");
        Assert.True(camera.position.x > panned + 4f);
        Run("drag Editor 0 -5000", "wait 2");
        Assert.Equal(new Vector3(camera.position.x, 50f, -10f), camera.position);
        Run("pinch Editor 1.5", "wait 0.5");
        Assert.True(camera.position.z > -10f);

        Open("IconCreator");
        camera = Camera.main.transform;
        Run("slide Rotation 1.5708", "wait 0.1");
        Assert.True(Vector3.Distance(new Vector3(0.3f, 0f, 0f), camera.position) < 0.001f);
        Assert.True(Vector3.Distance(Vector3.left, camera.forward) < 0.001f);
        Run("slide TimeScale 0.25", "wait 0.1");
        Assert.Equal(0.25f, Time.timeScale);
        Run("press TimeStepForward");
        Assert.Equal(0.05f, Time.timeScale);
        Run("wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Run("press Play", "wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
    }
}
