// Level complete, leaderboards, achievements and the online service's callbacks.
using System.Collections.Generic;
using System.Linq;
using NorbeDor;
using Prime31;
using UnityEngine;
using Xunit;

public class ResultTests : GameTest
{
    // As the level's GameplayManager finishes: the merged result saved, the score reported (ms), LevelComplete loaded.
    private void Finish(int world, int level, float time, bool coins = false, bool crystals = false, bool noSwitch = false)
    {
        GameDataManager data = GameDataManager.Instance;
        LevelStaticData staticData = data.LevelStaticData(world, level);
        LevelDynamicData old = data.LevelDynamicDataForCurrentPlayer(world, level);
        data.SetLevelDynamicDataForCurrentPlayer(world, level, GameDataManager.MergeLevelDynamicData(old, new LevelDynamicData(true, 1f, coins, crystals, noSwitch, time)));
        data.Save();
        if (!staticData.IsTutorial) { LeaderboardsManager.Instance.ReportScore(staticData.AndroidLeaderboardID, Mathf.RoundToInt(time * 1000f)); }
        LevelCompleteSetup.Setup(world, level, time, coins ? 4 : 2, 4, crystals ? 3 : 1, 3, old);
        GameScenesManager.LoadScene("LevelComplete");
        Wait(0.05f);
    }

    private string Shown(string name)
    {
        string line = Look().Last(l => l.StartsWith(name + ": "));
        return line.Substring(name.Length + 2);
    }

    private int Count(string part) { return Output.Count(l => l.Contains(part)); }

    [Fact]
    public void LevelCompleteShowsTheResultTheObjectivesAndANewRecord()
    {
        Open("MainMenu");
        Run("trace on");
        Finish(0, 4, 19.5f, coins: true);
        Assert.Equal(new[] { "0:19.500", "", "Tide Pools", "I - 5", "Bronze", "0:19.500", "0:14.000", "Silver", "empty", "locked" },
            new[] { "Time", "Difference", "LevelName", "LevelNum", "Medal", "BestTime", "NextMedalTime", "NextMedalType", "Coins", "NoSwitch" }.Select(Shown));
        Wait(4f);
        Assert.Equal("chameleon dropped", Shown("Coins"));
        Assert.Equal("1<size=30> / 3</size>", Shown("CrystalsProgress"));
        Assert.Equal(1, Count("sound Objective0"));
        Assert.Equal(1, Count("trigger NewBestTime"));
        Assert.Equal(1, Count("sound Fireworks"));

        Finish(0, 4, 10.25f, coins: true, crystals: true);
        Assert.Equal(new[] { "(-0:09.250)", "Gold", "0:10.250", "Gold" }, new[] { "Difference", "Medal", "BestTime", "BestMedal" }.Select(Shown));
        Assert.DoesNotContain(Look(), l => l.StartsWith("NextMedalTime"));
        Wait(4f);
        Assert.Equal(new[] { "chameleon", "chameleon dropped", "unlocked" }, new[] { "Coins", "Crystals", "NoSwitch" }.Select(Shown));
        Assert.Equal(new[] { 1, 1, 0, 2 }, new[] { "sound Objective1", "sound UnlockLock", "sound Objective2", "trigger NewBestTime" }.Select(Count));

        Finish(0, 4, 12f, true, true, true);
        Wait(4f);
        Assert.Equal(new[] { "(+0:01.750)", "Silver", "0:10.250", "Gold" }, new[] { "Difference", "Medal", "BestTime", "BestMedal" }.Select(Shown));
        Assert.Equal(new[] { 1, 2 }, new[] { "sound Objective2", "trigger NewBestTime" }.Select(Count));

        Run("press Continue", "wait 0.5");
        Assert.Equal("RateOnTheAppStore", Scene);
        Finish(0, 4, 14f);
        RateOnTheAppStoreManager.MarkRequestWasShown();
        Run("press Continue", "wait 0.5");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void ATutorialShowsTheSimpleScreenWithFireworksOnlyTheFirstTime()
    {
        Open("MainMenu");
        Run("trace on");
        Finish(0, 1, 30f);
        Wait(2f);
        Assert.Equal(new[] { "", "Up and Over", "I - 2" }, new[] { "Time", "LevelName", "LevelNum" }.Select(Shown));
        Assert.Equal(new[] { 1, 0, 1, 1 }, new[] { "trigger StartSimple", "trigger StartNormal", "sound Fireworks", "trigger ShowButtons" }.Select(Count));
        Finish(0, 1, 25f);
        Wait(2f);
        Assert.Equal(new[] { 2, 1 }, new[] { "trigger StartSimple", "sound Fireworks" }.Select(Count));
        Run("press Restart", "wait 1");
        Assert.Equal("World0Level1", Scene);
    }

    [Fact]
    public void TheLeaderboardShowsTheReportedScoreForFriendsOrEveryoneAndHidesOnAnError()
    {
        Open("MainMenu");
        Run("trace on");
        Finish(0, 4, 19.5f, true, true, true);
        Wait(6f);
        Assert.Equal(0, Count("trigger ShowLeaderboard"));
        Finish(0, 4, 17.5f, true, true, true);
        Wait(6f);
        Assert.Equal(1, Count("trigger ShowLeaderboard"));
        Assert.Equal(new[] { "1 - Player", "0:17.500" }, new[] { "LeaderboardNames", "LeaderboardTimes" }.Select(Shown));
        Run("press Everyone");
        Assert.Equal(new[] { "1 - Player", "0:17.500" }, new[] { "LeaderboardNames", "LeaderboardTimes" }.Select(Shown));
        Assert.Equal(LeaderboardsManager.LeaderboardScope.Everyone, LocalSettings.LevelSelelectionLeaderboardScope);

        // Kept for 5 minutes: a faster time is reported but the board shows the one loaded before.
        Finish(0, 4, 16f, true, true, true);
        Wait(6f);
        Assert.Equal("0:17.500", Shown("LeaderboardTimes"));

        // Signed out, the board stays hidden; signed in again, each load is answered once.
        GooglePlayManager.Instance.ForceSignout();
        Finish(0, 5, 20f, true, true, true);
        Finish(0, 5, 20f, true, true, true);
        Wait(6f);
        Assert.Equal(2, Count("trigger ShowLeaderboard"));
        Assert.Equal("", Shown("LeaderboardNames"));
        GooglePlayManager.Instance.ForceAuthentication();
        Wait(0.1f);
        var answers = new List<bool>();
        LeaderboardsManager.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard(GameDataManager.Instance.LevelStaticData(0, 6).AndroidLeaderboardID, false, (error, id, board) => answers.Add(error));
        Wait(0.2f);
        Assert.Equal(new[] { false }, answers);
    }

    [Fact]
    public void EachAchievementIsReportedOnceWhenItsConditionHoldsAfterALevel()
    {
        const string half = "achievement unlocked: CgkI4uqFrrgbEAIQBw", anyAll = "achievement unlocked: CgkI4uqFrrgbEAIQBA", anyGold = "achievement unlocked: CgkI4uqFrrgbEAIQBQ";
        Open("MainMenu");
        Wait(0.1f);
        for (int level = 0; level < 7; level++)
        {
            if (level < 4) { Finish(2, level, 40f); }
            Finish(0, level, 40f);
        }
        Assert.Equal(0, Count(half));
        Finish(0, 7, 40f);
        Assert.Equal(1, Count(half));
        Finish(0, 8, 10f, true, true, true);
        Finish(0, 9, 40f);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { half, anyAll, anyGold }.Select(Count));
        Finish(0, 10, 40f);
        Assert.Equal(3, Output.Count(l => l.Contains("achievement unlocked")));
    }

    [Fact]
    public void TheOnlineServiceCallbacksParseTheirJsonAndResubmitFailedScores()
    {
        Open("MainMenu");
        Wait(0.1f);
        Assert.True(PlayGameServices.isSignedIn());
        Assert.Contains(Output, l => l.Contains("authentication succeeded"));

        GameCenterManager gameCenter = GameCenterManager.Instance;
        int signIns = 0, signOuts = 0;
        gameCenter.LocalPlayerDidAuthenticateEvent += () => signIns++;
        gameCenter.LocalPlayerDidUnauthenticateEvent += () => signOuts++;
        gameCenter.ReportScoreHandler("{\"error\":1,\"score\":30000,\"leaderboardID\":\"lb.a\"}");
        gameCenter.ReportScoreHandler("{\"error\":0,\"score\":20000,\"leaderboardID\":\"lb.b\"}");
        gameCenter.LocalPlayerNotAuthenticatedHandler();
        Assert.False(gameCenter.IsLocalPlayerAuthenticated);
        gameCenter.LocalPlayerAuthenticatedHandler();
        Assert.True(gameCenter.IsLocalPlayerAuthenticated);
        Assert.Equal(new[] { 1, 1 }, new[] { signIns, signOuts });
        var rows = new Dictionary<string, CombinedLeaderboard>();
        foreach (string id in new[] { "lb.a", "lb.b" })
        {
            LeaderboardsManager.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard(id, false, (error, loaded, board) => rows[loaded] = board);
            Wait(0.1f);
        }
        Assert.Equal(30000, rows["lb.a"].FriendsLeaderboard.Single().value);
        Assert.Empty(rows["lb.b"].FriendsLeaderboard);

        // A failed report is kept and resubmitted at the next sign-in.
        gameCenter.ReportScoreHandler("{\"error\":1,\"score\":25000,\"leaderboardID\":\"lb.c\"}");
        gameCenter.LocalPlayerAuthenticatedHandler();
        LeaderboardsManager.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard("lb.c", false, (error, loaded, board) => rows[loaded] = board);
        Wait(0.1f);
        Assert.Equal("0:25.000", rows["lb.c"].FriendsLeaderboard.Single().formattedScore);

        Achievement[] loadedAchievements = null;
        GameCenterManager.Instance.AchievementsWereLoadedEvent += a => loadedAchievements = a;
        GameCenterManager.Instance.LoadAchievementsHandler("[{\"identifier\":\"ach.a\",\"percentComplete\":100}]");
        Assert.Equal(("ach.a", 100f), (loadedAchievements.Single().Identifier, loadedAchievements.Single().PercentComplete));
        Assert.Same(loadedAchievements, GameCenterManager.Instance.LastLoadedAchievements);

        // Signed out by choice, the next screens don't sign in again until it is forced.
        GooglePlayManager.Instance.ForceSignout();
        Open("MainMenu");
        Wait(0.1f);
        Assert.False(PlayGameServices.isSignedIn());
        GooglePlayManager.Instance.ForceAuthentication();
        Wait(0.1f);
        Assert.True(PlayGameServices.isSignedIn());
    }
}
