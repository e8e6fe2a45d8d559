// Level complete (J9), leaderboards (J16), achievements (J17) and the online service's callbacks (J18), reached by playing levels to their finish.
using System.Globalization;
using System.Linq;
using NorbeDor;
using Player;
using Prime31;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    private static readonly LevelDynamicData Finished = new LevelDynamicData(true, 1f, false, false, false, 40f), AllDone = new LevelDynamicData(true, 1f, true, true, true, 20f);

    // Starts a level in the running world, as LevelSelection does, after an earlier result if given.
    private void Replay(int world, int level, LevelDynamicData before = null)
    {
        if (before != null) { GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(world, level, before); }
        MainGameSetup.Setup(world, level);
        Engine.LoadSceneNow("World" + world + "Level" + level);
    }

    // Two more ways to the finish, each waiting for LevelComplete to show everything: a fall at the first gap and a
    // respawn at the start (slower, every pickup), and never switching colour (fewer pickups).
    private void FallOnceToTheFinish() { Run("wait 5"); JumpToTheFinish(); Wait(6f); }
    private void NoSwitchToTheFinish() { JumpAt(8.5f); RunTo(20.1f); Run("touch right 0.25", "wait 0.3", "touch right 0.25", "wait 12"); }

    // Restart on LevelComplete: the hint menu that comes first in these runs (J5) is closed with OK.
    private void Restart() { Run("press Restart", "wait 1", "press OK", "wait 1"); }

    private string Shown(string name)
    {
        string line = Look().Last(l => l.StartsWith(name + ": "));
        return line.Substring(name.Length + 2);
    }

    // A time under a minute as the screen shows it, m:ss.fff, and back.
    private static string Clock(double seconds) { return string.Format(CultureInfo.InvariantCulture, "0:{0:00.000}", seconds); }
    private double ShownSeconds(string name) { return double.Parse(Shown(name).Substring(2), CultureInfo.InvariantCulture); }

    private int Count(string part) { return Output.Count(l => l.Contains(part)); }

    [Fact]
    public void LevelCompleteShowsTheResultTheObjectivesAndANewRecord()
    {
        Open("MainMenu");
        Run("trace on");
        // Finished before in 12 s with no objective: a fall makes it slower, but every coin and crystal is picked up.
        Replay(0, 4, new LevelDynamicData(true, 1f, false, false, false, 12f));
        FallOnceToTheFinish();
        double time = ShownSeconds("Time");
        Assert.InRange(time, 14.1, 17);
        Assert.Equal(new[] { "(+" + Clock(time - 12) + ")", "Tide Pools", "I - 5", "Bronze", "0:12.000", "Silver", "0:11.000", "Gold", "chameleon dropped", "chameleon dropped", "unlocked" },
            new[] { "Difference", "LevelName", "LevelNum", "Medal", "BestTime", "BestMedal", "NextMedalTime", "NextMedalType", "Coins", "Crystals", "NoSwitch" }.Select(Shown));
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, new[] { "sound Objective0", "sound Objective1", "sound UnlockLock", "trigger NewBestTime", "sound Fireworks" }.Select(Count));

        // Replayed without switching, under the gold time: the last objective drops and fireworks mark the record.
        Restart();
        NoSwitchToTheFinish();
        time = ShownSeconds("Time");
        Assert.Equal(new[] { "(-" + Clock(12 - time) + ")", "Gold", Clock(time), "Gold", "chameleon", "chameleon", "chameleon dropped" },
            new[] { "Difference", "Medal", "BestTime", "BestMedal", "Coins", "Crystals", "NoSwitch" }.Select(Shown));
        Assert.DoesNotContain(Look(), l => l.StartsWith("NextMedalTime"));
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { "sound Objective2", "sound UnlockLock", "trigger NewBestTime", "sound Fireworks", "trigger ShowLeaderboard" }.Select(Count));

        Run("press Continue", "wait 0.5");
        Assert.Equal("RateOnTheAppStore", Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void ATutorialShowsTheSimpleScreenWithFireworksOnlyTheFirstTime()
    {
        Play(0, 1);
        RateOnTheAppStoreManager.MarkRequestWasShown();
        Run("trace on", "wait 1", "press Close");
        JumpToTheFinish();
        Wait(2f);
        Assert.Equal(new[] { "", "Up and Over", "I - 2" }, new[] { "Time", "LevelName", "LevelNum" }.Select(Shown));
        Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { "trigger StartSimple", "trigger StartNormal", "sound Fireworks", "trigger ShowButtons" }.Select(Count));
        Run("press Restart", "wait 2", "press Close");
        JumpToTheFinish();
        Wait(2f);
        Assert.Equal(new[] { 2, 1 }, new[] { "trigger StartSimple", "sound Fireworks" }.Select(Count));
        Run("press Continue", "wait 0.5");
        Assert.Equal("LevelSelection", Scene);

        // Restarted at once, while the jingle still fades in: it fades out and stops before the level loads.
        Engine.LoadSceneNow("LevelComplete");
        Run("key Restart", "wait 0.5");
        Assert.False(Commands.Find<AudioSource>("JingleSound").isPlaying);
    }

    [Fact]
    public void TheLeaderboardShowsTheReportedScoreForFriendsOrEveryoneKeepsItAndHidesOnAnError()
    {
        string[] board = { "LeaderboardNames", "LeaderboardTimes" };
        Open("MainMenu");
        Run("trace on");
        // With every objective done before, the board shows the time just reported.
        Replay(0, 4, AllDone);
        FallOnceToTheFinish();
        string reported = Shown("Time");
        Assert.Equal(1, Count("trigger ShowLeaderboard"));
        Assert.Equal(new[] { "1 - Player", reported }, board.Select(Shown));
        Run("press Everyone");
        Assert.Equal(new[] { "1 - Player", reported }, board.Select(Shown));
        Assert.Equal(LeaderboardsManager.LeaderboardScope.Everyone, LocalSettings.LevelSelelectionLeaderboardScope);

        // Kept for 5 minutes: a faster run is reported but the board shows the one loaded before.
        Restart();
        JumpToTheFinish();
        Wait(6f);
        Assert.NotEqual(reported, Shown("Time"));
        Assert.Equal(reported, Shown("LeaderboardTimes"));

        // Signed out in Settings, the load fails and the board stays hidden.
        Open("MainMenu");
        Run("press Settings", "wait 0.5", "press GooglePlay");
        Replay(0, 5, AllDone);
        JumpToTheFinish();
        Wait(6f);
        Assert.Equal(2, Count("trigger ShowLeaderboard"));
        Assert.Equal("", Shown("LeaderboardNames"));

        // A sign-out while a board loads fails that load: its caller hears of it once, after a load that went through, and before one that goes through again.
        int answers = 0;
        bool failed = false;
        System.Action<int> load = level => LeaderboardsManager.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard(GameDataManager.Instance.LevelStaticData(0, level).AndroidLeaderboardID, false, (error, id, loaded) => { answers++; failed = error; });
        PlayGameServices.authenticate();
        load(6);
        Wait(0.2f);
        load(7);
        PlayGameServices.signOut();
        Wait(0.2f);
        Assert.Equal((2, true), (answers, failed));
        PlayGameServices.authenticate();
        load(8);
        Wait(0.2f);
        Assert.Equal((3, false), (answers, failed));
    }

    [Fact]
    public void EachAchievementIsReportedOnceWhenItsConditionHoldsAfterALevel()
    {
        const string half = "achievement unlocked: CgkI4uqFrrgbEAIQBw", anyAll = "achievement unlocked: CgkI4uqFrrgbEAIQBA", anyGold = "achievement unlocked: CgkI4uqFrrgbEAIQBQ";
        Open("MainMenu");
        for (int level = 0; level < 6; level++)
        {
            if (level < 4) { GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(2, level, Finished); }
            GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(0, level, Finished);
        }
        // The seventh level finished in world 0 (the Halloween world's don't count), then the eighth: half of it.
        Replay(0, 6);
        FallOnceToTheFinish();
        Assert.Equal(0, Count("achievement unlocked"));
        Replay(0, 7);
        FallOnceToTheFinish();
        Assert.Equal(new[] { 1, 0, 0 }, new[] { half, anyAll, anyGold }.Select(Count));
        // Replayed without switching, under the gold time: all objectives and gold on a level.
        Restart();
        NoSwitchToTheFinish();
        Assert.Equal(new[] { 1, 1, 1 }, new[] { half, anyAll, anyGold }.Select(Count));
    }

    [Fact]
    public void TheOnlineServiceCallbacksParseTheirJsonAndResubmitFailedScores()
    {
        Open("MainMenu");
        Wait(0.1f);
        Assert.Contains(Output, l => l.Contains("authentication succeeded"));

        // A failed report is kept, one that went through isn't; the kept one is resubmitted at the next sign-in.
        GameDataManager data = GameDataManager.Instance;
        GameCenterManager gameCenter = GameCenterManager.Instance;
        int signIns = 0, signOuts = 0;
        gameCenter.LocalPlayerDidAuthenticateEvent += () => signIns++;
        gameCenter.LocalPlayerDidUnauthenticateEvent += () => signOuts++;
        string leaderboard = ",\"leaderboardID\":\"" + data.LevelStaticData(0, 4).AndroidLeaderboardID + "\"}";
        gameCenter.ReportScoreHandler("{\"error\":1,\"score\":30000" + leaderboard);
        gameCenter.ReportScoreHandler("{\"error\":0,\"score\":20000" + leaderboard);
        gameCenter.LocalPlayerNotAuthenticatedHandler();
        gameCenter.LocalPlayerAuthenticatedHandler();
        Assert.Equal(new[] { 1, 1 }, new[] { signIns, signOuts });

        // LevelSelection opens at the finished level, whose panel shows the resubmitted score.
        data.SetLevelDynamicDataForCurrentPlayer(0, 4, Finished);
        data.SetLastPlayedLevelForCurrentPlayer(0, 4);
        Run("press Start", "wait 1", "press World0", "wait 2");
        Assert.Equal(new[] { "1 - Player", "0:30.000" }, new[] { "Names", "Times" }.Select(Shown));

        Achievement[] loadedAchievements = null;
        gameCenter.AchievementsWereLoadedEvent += a => loadedAchievements = a;
        gameCenter.LoadAchievementsHandler("[{\"identifier\":\"ach.a\",\"percentComplete\":100}]");
        Assert.Equal(("ach.a", 100f), (loadedAchievements.Single().Identifier, loadedAchievements.Single().PercentComplete));

        // Progress short of 100 percent unlocks nothing.
        gameCenter.ReportAchievement("ach.b", 10f);
        Assert.DoesNotContain(Output, l => l.Contains("achievement unlocked: ach.b"));
    }
}
