// The menus (jobs J2-J5): main menu, world selection, level selection and the hint menu, driven as a user drives them.
using System.IO;
using Player;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the menu scenes by loading one with Open and pressing named buttons and keys between
/// waits. Saved results are put in place through GameDataManager before a menu reads them. Finish
/// writes a finished level's result, the last played level and, optionally, the presented copy,
/// which decides what level selection still animates. Checks read the scene name, objects found by
/// path, traced animator lines and Output.
/// </summary>
public class MenuTests : GameTest
{
    private static GameDataManager Data { get { return GameDataManager.Instance; } }

    // A result as a finished level leaves it; `presented`: level selection has shown it already.
    private static void Finish(int worldNum, int levelNum, bool coins, bool crystals, bool noSwitch, float time = 20f, bool presented = false)
    {
        // Arguments in order: finished, progress 1, coins, crystals, no-switch, time.
        var data = new LevelDynamicData(true, 1f, coins, crystals, noSwitch, time);
        Data.SetLevelDynamicDataForCurrentPlayer(worldNum, levelNum, data);
        if (presented)
        {
            // A presented copy equal to the result leaves level selection nothing new to animate
            // for that level.
            Data.SetPresentedLevelDynamicDataForCurrentPlayer(worldNum, levelNum, data);
        }
        // The last played level decides which world and level level selection opens at.
        Data.SetLastPlayedLevelForCurrentPlayer(worldNum, levelNum);
    }

    private static GameObject Find(string path)
    {
        Transform t = Commands.Find<Transform>(path);
        return t != null ? t.gameObject : null;
    }

    /// <summary>
    /// IsActive is true exactly when Find resolves the path to an object.
    /// </summary>
    private static bool IsActive(string path) { return Find(path) != null; }

    [Fact]
    public void MainMenuShowsTheSkatingRedChameleonSignsInStartsAndQuits()
    {
        Open("MainMenu");
        Wait(0.1f);
        var chameleon = Object.FindObjectOfType<MainMenuCharacterController>();
        Assert.Equal(ChameleonColor.Red, chameleon._playerColor.CurrentColor);
        // The main menu's chameleon is red and in its Skating animator state.
        Assert.True(chameleon.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Skating"));

        // Signing out first makes the first GooglePlay press sign in, and the second, signed in,
        // opens the achievements.
        PlayGameServices.signOut();
        Run("press GooglePlay");
        Assert.True(PlayGameServices.isSignedIn());
        Run("press GooglePlay", "wait 2");
        Assert.Contains(Output, line => line.StartsWith("[PlayGameServices] showAchievements"));
        Assert.Contains(Output, line => line.StartsWith("[NoodleNews] trying to show creative"));

        Run("key Escape");
        Assert.True(Engine.QuitRequested);
        // Quitting from the main menu leaves the saved data file in this test's folder.
        Assert.True(File.Exists(Path.Combine(DataPath, "GameDynamicData.dat")));

        Open("MainMenu");
        Run("press Settings", "wait 0.5");
        Assert.Equal("Settings", Scene);
        Open("MainMenu");
        Run("press Start", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void WorldSelectionKeepsLockedWorldsShowsItsAlertsAndGoesBack()
    {
        Open("MainMenu");
        Finish(0, 3, true, true, false);
        Run("press Start", "wait 1");
        // Coins and crystals done on one level count as 2 chameleons.
        Assert.Contains("Chameleons: 2", Look());
        Run("press World1", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        // World 1 is locked, so pressing it stays here and shows the lock.
        Assert.True(IsActive("World1/Image/WorldLock(Clone)"));

        Run("press Chameleons", "wait 0.4");
        Assert.True(IsActive("ChameleonsAlert"));
        Run("press OK", "wait 0.4");
        Assert.False(IsActive("ChameleonsAlert"));

        // Halloween before world 0's level 12: the alert first, its button goes on.
        Run("press World2", "wait 0.4");
        Assert.True(IsActive("HalloweenAlert"));
        Assert.Equal("WorldSelection", Scene);
        Run("press OK", "wait 0.5");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(2, LevelSelectionSetup.Instance.WorldNum);

        // Two Backs return from level selection to world selection and then to the main menu.
        Run("wait 0.5", "press Back", "wait 1", "press Back", "wait 0.5");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void ANewlyEarnedWorldUnlocksOnceAndOpensAtItsLastPlayedLevel()
    {
        Open("MainMenu");
        // Finishing world 0's last level earns world 1, but its lock stays until the unlock plays.
        Finish(0, 15, false, false, false);
        Run("press Start", "wait 0.5");
        Assert.NotNull(Object.FindObjectOfType<WorldLock>());
        Run("press World1");
        // While the unlock plays, a press on World1 is refused, as the last output line shows.
        Assert.Equal("World1 takes no touch now", Output[Output.Count - 1]);

        Run("wait 1.5");
        Assert.Null(Object.FindObjectOfType<WorldLock>());
        // The unlock is recorded, so it plays only once.
        Assert.True(Data.WorldDynamicDataForCurrenctPlayer(1).UnlockWasShown);
        Run("press World1", "wait 0.5");
        Assert.Equal("LevelSelection", Scene);
        // With no level of world 1 played yet, it opens at level 0.
        Assert.Equal(0, LevelSelectionSetup.Instance.LevelNum);

        Data.SetLastPlayedLevelForCurrentPlayer(1, 4);
        Run("wait 1", "key Escape", "wait 0.5");
        Assert.Equal("WorldSelection", Scene);
        Assert.Null(Object.FindObjectOfType<WorldLock>());
        Run("wait 0.4", "press World1", "wait 0.5");
        // After the last played level is set to 4, world 1 opens there, with no lock shown again.
        Assert.Equal(4, LevelSelectionSetup.Instance.LevelNum);

        // World 1's last level finished: the Halloween world, never locked, has no unlock to play, and the worlds take touches.
        Finish(1, 15, false, false, false, presented: true);
        Run("wait 1", "key Escape", "wait 0.9", "press World1", "wait 0.5");
        Assert.Equal(15, LevelSelectionSetup.Instance.LevelNum);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void LevelSelectionPagesShowsLockedAlertsAndStartsAnUnlockedLevel()
    {
        Open("WorldSelection");
        Run("wait 0.5", "press World0", "wait 1");
        var look = Look();
        Assert.Contains("Name: First Steps", look);
        Assert.Contains("Number: I - 16", look);
        var pages = Object.FindObjectOfType<ScrollPagination>();
        Run("press Right", "wait 1", "press Right", "wait 1", "press Right", "wait 1");
        // Three Right presses reach page 3, and one Left goes back to page 2.
        Assert.Equal(3, pages.CurrentPage);
        Run("press Left", "wait 1");
        Assert.Equal(2, pages.CurrentPage);

        Run("press Level2/Play", "wait 0.4");
        // Level 2 is not unlocked yet, so its Play button shows an alert instead of starting it.
        Assert.True(IsActive("LockedAlert"));
        Run("key Escape", "wait 0.4");
        Assert.False(IsActive("LockedAlert"));
        Run("press Right", "wait 1", "press Level7/Play", "wait 0.4");
        // Level 7 needs more chameleons than have been earned.
        Assert.True(IsActive("NeedChameleonsAlert"));
        Run("press Back", "wait 0.4");
        Assert.Equal("LevelSelection", Scene);
        Assert.False(IsActive("NeedChameleonsAlert"));

        Run("press Level1/Play", "wait 0.5");
        // Panels count from 1 and scenes from 0: Level1's Play loads World0Level0.
        Assert.Equal("World0Level0", Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void LevelSelectionAnimatesANewResultUnlocksTheNextLevelAndRemembersIt()
    {
        Open("MainMenu");
        for (int i = 0; i < 3; i++)
        {
            // Levels 0 to 2 are finished and already presented, so only level 3's result is new.
            Finish(0, i, false, false, false, 30f, true);
        }
        Finish(0, 3, true, true, false, 10.5f);
        Engine.Trace = true;
        Run("press Start", "wait 1", "press World0", "wait 5");
        Engine.Trace = false;
        // The new result plays the finish on the Level4 panel, pops its objectives and unlocks
        // Level5.
        Assert.Contains("animator Level4: trigger FinishLevel", Output);
        Assert.Contains("animator Finished: trigger Objective1Pop", Output);
        Assert.Contains("animator Level5: trigger Unlock", Output);
        // 10.5 s shows as "0:10.500" and earns Gold.
        Assert.Equal("0:10.500", Find("Level4/Finished/Time").GetComponent<Text>().text);
        Assert.Equal("Gold", Find("Level4/Finished/Medal").GetComponent<Image>().sprite.name);
        Assert.Contains("Chameleons: 2", Look());
        Assert.False(IsActive("Level5/Locked"));
        Assert.True(IsActive("Level5/Unfinished"));
        // After the animation the presented result equals the saved one.
        Assert.True(Data.LevelDynamicDataForCurrentPlayer(0, 3).Equals(Data.PresentedLevelDynamicDataForCurrentPlayer(0, 3)));

        int from = Output.Count;
        Engine.Trace = true;
        Run("press Back", "wait 0.5", "press World0", "wait 3");
        Engine.Trace = false;
        // Reopening world 0 then plays no finish, unlock or objective pop again.
        Assert.DoesNotContain(Output.GetRange(from, Output.Count - from), line => line.Contains(": trigger FinishLevel") || line.Contains(": trigger Unlock") || line.Contains("Pop"));
        Assert.Null(Find("Level4/Unfinished"));
        Assert.Null(Find("Level5/Locked"));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void NewlyFinishingAWorldsLastLevelGoesBackToWorldSelection()
    {
        Open("MainMenu");
        for (int i = 0; i < 15; i++)
        {
            Finish(0, i, false, false, false, 30f, true);
        }
        // Only the last level's result is new, and it makes level selection go straight back to
        // world selection.
        Finish(0, 15, false, false, false);
        Run("press Start", "wait 1", "press World0", "wait 3");
        Assert.Equal("WorldSelection", Scene);
        Run("wait 1.5");
        // Back in world selection, world 1's unlock plays and is recorded.
        Assert.True(Data.WorldDynamicDataForCurrenctPlayer(1).UnlockWasShown);
    }

    [Fact]
    public void EachHintShowsOnceBeforeTheLevelAndOkStartsIt()
    {
        Open("MainMenu");
        for (int i = 0; i < 4; i++)
        {
            // Only level 3 has all three objectives done.
            Finish(0, i, i == 3, i == 3, i == 3, 30f, true);
        }
        Run("press Start", "wait 1", "press World0", "wait 1", "press Level4/Play", "wait 0.5");
        Assert.Equal("HintMenu", Scene);
        // The speed-up hint shows first and the late-colour-switch hint not yet.
        Assert.True(IsActive("SpeedUpPickupsHint"));
        Assert.False(IsActive("LateColorSwitchHint"));
        Run("press OK", "wait 0.5");
        Assert.Equal("World0Level3", Scene);

        // Home from the level, as its pause menu goes: the late colour switch hint, then none.
        foreach (bool hint in new[] { true, false })
        {
            // Sets level selection up as it is when going home from a level, then loads it.
            LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.FadeFromBlack, 0, 3, false);
            Engine.LoadSceneNow("LevelSelection");
            Run("wait 1", "press Level4/Play", "wait 0.5");
            Assert.Equal(hint, IsActive("LateColorSwitchHint"));
            // With no hint the level starts on its own, so "wait 0" keeps the same steps.
            Run(hint ? "press OK" : "wait 0", "wait 0.5");
            Assert.Equal("World0Level3", Scene);
        }
        Assert.Equal(0, Debug.ErrorCount);
    }
}
