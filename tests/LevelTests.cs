// Playing a level (J6), its pause menu (J7), the tutorial levels (J8) and the in-level effects (J22).
using System.Linq;
using Player;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives levels through the shared helpers as a user would. Each test starts a level with Play,
/// feeds touch, key, pad and wait commands, and steps frames until the chameleon reaches a
/// position. It then checks physics values, the lines a fresh Look shows, traced output and the
/// result saved to the data folder. Tests reload scenes mid-run with Engine.LoadSceneNow, so
/// components taken from Body before a reload are fetched again afterwards. Static settings such as
/// the control scheme, flipped controls and graphics quality are set before the scene that reads
/// them loads.
/// </summary>
public class LevelTests : GameTest
{
    // What a user sees of the game's state: the death effect's overlay, the pause menu's objectives.
    private static bool Dying { get { return GameObject.Find("DeathEffectOverlay") != null; } }
    /// <summary>
    /// Paused holds only while a "Coins" line is shown, which is how the pause menu's objectives
    /// appear; each call runs Look, which adds lines to Output.
    /// </summary>
    private bool Paused { get { return Shown("Coins") != null; } }

    /// <summary>
    /// Returns the text after "name: " on the first matching line of a fresh Look, or null when no
    /// such line is shown; "Coins: 1&lt;size=30&gt; / 5&lt;/size&gt;" gives "1&lt;size=30&gt; /
    /// 5&lt;/size&gt;". An empty string means the line is shown with no text, which is not the same
    /// as null.
    /// </summary>
    private string Shown(string name)
    {
        string line = Look().FirstOrDefault(l => l.StartsWith(name + ": "));
        // The extra 2 skips the colon and the space after the name.
        return line == null ? null : line.Substring(name.Length + 2);
    }

    [Fact]
    public void ALevelIsRunJumpedSwitchedDiedInRespawnedAndFinished()
    {
        Play(0, 3);
        PlayGameServices.authenticate();
        // Tracing writes sounds and animator triggers to Output, which the death-sound check below
        // depends on.
        Run("trace on");
        PlayerJump jump = Body.GetComponent<PlayerJump>();
        Run("wait 1");
        // The precision argument rounds both values to one decimal, so any speed from 3.95 to 4.05
        // passes.
        Assert.Equal(4f, Body.velocity.x, 1);
        // The clock shows the elapsed time as "00.00" in the invariant culture, so 1.004 s reads
        // "01.00" whatever the machine's locale.
        Assert.Equal(TimeManager.Instance.LevelElapsedTime.ToString("00.00", System.Globalization.CultureInfo.InvariantCulture), Shown("Time"));

        JumpAt(8.5f);
        // A second touch 0.3 s after take-off is still in the air, so it counts as a double jump.
        Run("wait 0.3", "touch right");
        Assert.Equal(2, jump.NumberOfJumpsSinceGrounded);
        Run("touch right", "wait 1.5");
        // Past x 12 and low enough to be on the ground again, so the first gap was cleared.
        Assert.True(Body.position.x > 12f && Body.position.y < 0.3f, "landed after the first gap");
        Assert.Equal(4, CoinManager.Instance.NumberOfPickedCoins);

        // Over the second gap without switching: blue on red ground dies, then comes back at the checkpoint.
        JumpAt(20.5f);
        // Blue landing on red needs this long for the death overlay to appear.
        Run("wait 1.2");
        Assert.True(Dying);
        Assert.Contains(Output, l => l.StartsWith("sound Death on GameSound"));
        Run("wait 1");
        Assert.False(Dying);
        // The respawn point lies between x 13 and 14.5, behind the second gap, and the colour goes
        // back to blue.
        Assert.InRange(Body.position.x, 13f, 14.5f);
        Assert.Equal(ChameleonColor.Blue, Body.GetComponent<PlayerColor>().CurrentColor);

        // Switching in the air turns the chameleon red before it lands on the red ground.
        JumpAt(20.5f, true);
        Assert.Equal(ChameleonColor.Red, Body.GetComponent<PlayerColor>().CurrentColor);
        // Starting from gap 2 takes only the third gap, switching back to blue in the air.
        JumpToTheFinish(2);
        Assert.Equal("LevelComplete", Scene);

        // The result is merged, saved and reported (the level panel's leaderboard shows it); LevelComplete is set up with the old result.
        LevelDynamicData saved = Saved(0, 3);
        Assert.True(saved.IsFinished);
        Assert.Equal(1f, saved.Progress);
        // LevelComplete and the saved file agree on the time, and 14 to 17 s allows for the death
        // and respawn.
        Assert.Equal(LevelCompleteSetup.Time, saved.Time);
        Assert.InRange(saved.Time, 14f, 17f);
        Assert.True(saved.Objective(LevelDynamicData.ObjectiveEnum.Coins));
        Assert.False(saved.Objective(LevelDynamicData.ObjectiveEnum.Crystals));
        Assert.Equal(2, LevelCompleteSetup.PickedCrystalsCount);
        // The old result LevelComplete received is the unfinished one from before this run.
        Assert.False(LevelCompleteSetup.OldLevelDynamicData.IsFinished);
        // Continue, then AskLater on the screen that follows, lead to the level panel whose Names
        // and Times lines are read next.
        Run("wait 5", "press Continue", "wait 1", "press AskLater", "wait 3");
        int ms = Mathf.RoundToInt(saved.Time * 1000f);
        // The leaderboard shows milliseconds as m:ss.fff: a saved 15.2346 s rounds to 15235 ms and
        // shows as "0:15.235".
        Assert.Equal(("1 - Player", $"0:{ms / 1000:00}.{ms % 1000:000}"), (Shown("Names"), Shown("Times")));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void PauseStopsTheGameShowsTheObjectivesAndItsButtonsContinueRestartAndGoHome()
    {
        Play(0, 3);
        Run("wait 1", "key Escape");
        Assert.True(Paused);
        // The clock shown in the pause menu is frozen at the moment Escape was pressed.
        Assert.Equal("00.99", Shown("Time"));
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameSoundManager.Instance.GetComponentInChildren<FlyingSoundController>().enabled);
        float x = Body.position.x;
        // The first Continue, pressed right after pausing, leaves the game paused: a second later
        // the position is the same and the objectives still show.
        Run("press Continue", "wait 1");
        Assert.Equal(x, Body.position.x);
        Assert.True(Paused);
        // One of the five coins has been picked up in the first second; the size tags are rich
        // text around the total.
        Assert.Equal("1<size=30> / 5</size>", Shown("Coins"));
        Assert.Equal("0<size=30> / 3</size>", Shown("Crystals"));
        // The no-switch objective stays locked while the coins and crystals objectives are undone.
        Assert.True(Commands.Find<Image>("NoSwitchObjective/Lock").enabled);

        Run("press Continue", "wait 0.5");
        Assert.Null(Shown("Coins"));
        Assert.True(Body.position.x > x + 1f);

        GameplayManager played = GameplayManager.Instance;
        // Pausing again after a resume still works, and Restart from the second pause reloads the
        // level.
        Run("press Pause", "wait 0.6", "press Continue", "wait 0.2", "press Pause", "wait 0.6", "press Restart", "wait 0.5");
        // Unity's overloaded == makes the destroyed manager of the old scene compare equal to
        // null, while the reloaded scene has its own.
        Assert.True(played == null && GameplayManager.Instance != null);
        Assert.True(Body.position.x < 1f);
        float progress = Saved(0, 3).Progress;
        // Restart saves the progress made so far, here between 10 and 20 percent.
        Assert.InRange(progress, 0.1f, 0.2f);

        // A result with the coins done shows them done; with coins and crystals done the no-switch objective opens.
        GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(0, 3, new LevelDynamicData(true, 1f, true, true, false, 12f));
        Engine.LoadSceneNow("World0Level3");
        Run("wait 3", "key Escape", "wait 0.6");
        Assert.True(Commands.Find<Image>("CoinsObjective/Done").enabled);
        // A done objective shows its Done image and an empty count instead of "1 / 5".
        Assert.Equal("", Shown("Coins"));
        Assert.False(Commands.Find<Image>("NoSwitchObjective/Lock").enabled);
        Run("press Home", "wait 0.5");
        Assert.Equal("LevelSelection", Scene);
        // Going home saves progress again, this time above the value saved by the restart.
        Assert.True(Saved(0, 3).Progress > progress);
    }

    [Fact]
    public void TutorialRegionsSlowTimeWithTheirHintsAndPromptsAndTriggersShowTheirScreenUntilClosed()
    {
        // The touch scheme is set before loading so the tutorial plays the touch hints traced on
        // the TouchControls animator.
        InputModuleSelector.scheme = InputModuleSelector.ControlScheme.Touch;
        Play(0, 0);
        Run("trace on", "wait 2.7");
        // Inside the first tutorial region time runs at 0.4.
        Assert.Equal(0.4f, Time.timeScale, 2);
        Assert.Equal("Tap the right side to jump", Shown("TutorialText"));
        Assert.Contains("animator TouchControls: trigger RightTap", Output);
        // Tutorial levels show no clock.
        Assert.Null(Shown("Time"));
        JumpAt(9f);
        Run("wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Shown("TutorialText"));
        Assert.Equal("animator TouchControls: trigger Idle", Output.Last(l => l.StartsWith("animator TouchControls")));

        JumpAt(20.5f);
        Assert.Contains("animator TouchControls: trigger RightHold", Output);
        // Unlike RunTo, this loop has no frame cap and runs until the chameleon is past x 22.6.
        while (Body.position.x < 22.6f)
        {
            Engine.RunFrame();
        }
        Run("wait 0.5");
        Assert.Equal("Tap the left side to switch colour", Shown("TutorialText"));
        Assert.Equal("animator TouchControls: trigger LeftTap", Output.Last(l => l.StartsWith("animator TouchControls")));
        // The colour-switch region slows time further to 0.2 and waits for a left tap.
        Assert.Equal(0.2f, Time.timeScale, 2);
        Run("touch left", "wait 0.1");
        // The tap lifts the slowdown within 0.1 s.
        Assert.True(Time.timeScale > 0.3f);
        Run("wait 1");
        Assert.Equal("Jump, then switch to the colour you land on", Shown("TutorialText"));
        Assert.False(Dying);
        Assert.Equal(ChameleonColor.Red, Body.GetComponent<PlayerColor>().CurrentColor);

        Play(0, 1);
        Run("wait 1");
        // The pickups screen stops time completely until Close is pressed.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Coins and crystals: pick them all up", Shown("PickupsText"));
        Run("press Close", "wait 0.5");
        Assert.Null(Shown("PickupsText"));
        // After Close the run resumes, so the chameleon moves past x 2.5 within half a second.
        Assert.True(Body.position.x > 2.5f);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void InLevelEffectsAnswerTheirEvents()
    {
        Play(1, 0);
        // A local function keeps the particle lookups short.
        ParticleSystem P(string name) => Commands.Find<ParticleSystem>(name);
        Camera camera = Camera.main;
        CustomFog fog = camera.GetComponent<CustomFog>();
        Run("wait 0.1");
        // In world 1 the fog and the camera background take the private jungle colours.
        Assert.Equal((Color)Kit.Get(fog, "_jungleFogColor"), Shader.GetGlobalColor("_FogColor"));
        Assert.Equal((Color)Kit.Get(camera.GetComponent<CameraBGColorPicker>(), "_jungleBGColor"), camera.backgroundColor);
        // Dithering is off at the default graphics quality and turns on only after the Good
        // setting below.
        Assert.False(camera.GetComponent<DitheringPostProcess>().enabled);

        JumpAt(8.5f);
        Run("wait 0.3", "touch right");
        // A double jump emits from JumpPS twice, and once each from Jump0PS and Jump1PS.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { P("JumpPS").EmittedCount, P("Jump0PS").EmittedCount, P("Jump1PS").EmittedCount });
        Assert.True(P("FlyingPS").EmittedCount > 0);
        // The camera tilts while the chameleon is in the air.
        Assert.NotEqual(0f, camera.transform.localEulerAngles.x);
        Run("wait 1.5");
        Assert.True(P("HitSmokePS").EmittedCount > 0 && P("SparksPS").EmittedCount > 0 && P("GroundMovementPS").EmittedCount > 0);
        // On the ground the shadow projector's far clip is about 0.87.
        Assert.Equal(0.87f, Commands.Find<Projector>("Shadow").farClipPlane, 2);

        CharacterColors colors = Commands.Find<CharacterColors>("Character");
        // Color.ToString prints three decimals, so the blue and red materials compare as exact
        // strings.
        Assert.Equal("RGBA(0.070, 0.350, 0.700, 1.000)", colors._chameleonMaterial.color.ToString());
        JumpAt(20.5f, true);
        Run("wait 0.5");
        Assert.Equal("RGBA(0.700, 0.140, 0.280, 1.000)", colors._chameleonMaterial.color.ToString());
        // Switching colour also turns the character past 90 degrees on the y axis.
        Assert.True(colors.transform.eulerAngles.y > 90f);

        // Red on blue ground: the death shakes the camera and throws smoke and red debris; the respawn resets the trail.
        JumpAt(25.8f);
        Run("wait 1.2");
        Assert.True(Dying);
        // The death emits exactly ten smoke particles.
        Assert.Equal(10, P("DeathSmokePS").EmittedCount);
        Assert.Contains(Object.FindObjectsOfType<GroundHitDebris>(), d => d.name.StartsWith("RedDebris"));
        Assert.True(MainGameParts.Instance._mainCameraScreenshake.enabled);
        // Runs frame by frame until the overlay is gone, so the trail is checked right after the
        // respawn.
        while (Dying)
        {
            Engine.RunFrame();
        }
        Run("wait 0.03");
        // The trail's frame count since reset is 0 to 2 just after the respawn.
        Assert.InRange((int)Kit.Get(Commands.Find<HMTrail>("Trail"), "_numberOfFramesSinceReset"), 0, 2);

        // The quality is a static setting, so it takes effect only in the scene loaded next.
        LocalSettings.GraphicsQuality = LocalSettings.GraphicsQualityEnum.Good;
        Engine.LoadSceneNow("World1Level0");
        Assert.True(Camera.main.GetComponent<DitheringPostProcess>().enabled);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void TheControllerAndFlippedTouchesJumpAndSwitchAndSwitchingOnTheOtherColourKillsButAWallDoesNot()
    {
        Play(0, 3);
        PlayerJump jump = Body.GetComponent<PlayerJump>();
        PlayerColor color = Body.GetComponent<PlayerColor>();
        // On a pad, Action1 jumps and DPadLeft switches colour.
        Run("wait 0.5", "pad Action1", "pad DPadLeft");
        Assert.Equal((1, ChameleonColor.Red), (jump.NumberOfJumpsSinceGrounded, color.CurrentColor));
        Run("pad Action1", "pad DPadLeft", "wait 2");
        // Two seconds later the chameleon has landed on blue after switching back, and it is still
        // alive.
        Assert.Equal((0, ChameleonColor.Blue, false), (jump.NumberOfJumpsSinceGrounded, color.CurrentColor, Dying));
        Run("pad Action2");
        Assert.True(Paused);

        // Flipped controls swap the sides: a left touch jumps and a right touch switches.
        LocalSettings.FlipControls = true;
        Engine.LoadSceneNow("World0Level3");
        jump = Body.GetComponent<PlayerJump>();
        color = Body.GetComponent<PlayerColor>();
        Run("wait 0.5", "touch left", "touch right");
        Assert.Equal((1, ChameleonColor.Red), (jump.NumberOfJumpsSinceGrounded, color.CurrentColor));
        // Switching back to blue, landing, then switching to red on blue ground kills the
        // chameleon.
        Run("touch right", "wait 2", "touch right", "wait 0.1");
        Assert.True(Dying);

        // A wall is no ground: running into it on blue ground stops the chameleon and doesn't kill it.
        Engine.LoadSceneNow("World0Level3");
        // A plain collider 0.2 wide, centred at x 3, spanning y 0 to 1, standing on the start
        // platform.
        BoxCollider2D wall = new GameObject("Wall").AddComponent<BoxCollider2D>();
        wall.transform.position = new Vector3(3f, 0.5f, 0f);
        wall.size = new Vector2(0.2f, 1f);
        Run("wait 3.5");
        Assert.False(Dying);
        Assert.True(Body.position.x < 3f);
    }

    [Fact]
    public void SpeedUpsShowOnceAnObjectiveIsDoneAndBoostSkateAndSlowTime()
    {
        Play(0, 3);
        Run("wait 0.1");
        // Without a done objective the speed-up pickup is not in the level.
        Assert.Null(Commands.Find<SpeedUpPickup>("Bolt"));
        // Unfinished at half progress, with only the coins objective done.
        GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(0, 3, new LevelDynamicData(false, 0.5f, true, false, false, 0f));
        Engine.LoadSceneNow("World0Level3");
        SpeedUpPickupPlayerBoost boost = Body.GetComponent<SpeedUpPickupPlayerBoost>();
        JumpAt(8.5f);
        JumpAt(20.5f, true);
        JumpAt(25.8f, true);
        RunTo(33.5f);
        // The bolt doubles the run speed from 4 to 8.
        Assert.Equal(8f, Body.velocity.x, 1);
        RunTo(35.5f);
        Assert.True(boost.Skating && Commands.Find<Transform>("Character/Skate") != null);
        Assert.NotNull(Shown("SkatingTime"));
        // Skating raises it to about 11.
        Assert.Equal(11f, Body.velocity.x, 0);
        RunTo(37.5f);
        Run("wait 0.5");
        // The slow-motion pickup halves the time scale.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.NotNull(Shown("SlowMotionTime"));
        Run("wait 3");
        Assert.Equal("LevelComplete", Scene);
    }

    [Fact]
    public void FallsKillAndASwitchJustBeforeLandingBoosts()
    {
        Play(0, 3);
        // Without a jump the chameleon falls into the first gap and dies.
        Run("wait 3.9");
        Assert.True(Dying);
        Run("wait 1.1");
        Assert.False(Dying);
        // A fall respawns at the start, and the progress reached is saved.
        Assert.True(Body.position.x < 0.5f);
        Assert.InRange(Saved(0, 3).Progress, 0.2f, 0.35f);

        JumpAt(8.5f);
        JumpAt(20.5f);
        // Steps until the chameleon is descending and no higher than 0.6, the moment just before
        // landing on red.
        while (Body.velocity.y >= 0f || Body.position.y > 0.6f)
        {
            Engine.RunFrame();
        }
        Run("touch left", "wait 0.2");
        Assert.False(Dying);
        // A switch this late boosts instead of killing, keeping the speed above 5.
        Assert.True(Body.velocity.x > 5f);
        Assert.True(Commands.Find<ParticleSystem>("BoostPS").EmittedCount > 0);
    }

    [Fact]
    public void TheNoSwitchObjectiveNeedsTheOthersDoneAndTutorialsFinishWithoutObjectives()
    {
        // Over the red platform with a held jump and a double jump, never switching.
        string[] noSwitch = { "touch right 0.25", "wait 0.3", "touch right 0.25", "wait 6" };
        Play(0, 3);
        JumpAt(8.5f);
        JumpAt(20.1f);
        // JumpAt already touched right at 20.1, so the first held touch is skipped.
        Run(noSwitch.Skip(1).ToArray());
        // Finishing without a switch does not earn the no-switch objective while coins and
        // crystals are undone.
        Assert.False(Saved(0, 3).Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch));

        GameDataManager.Instance.SetLevelDynamicDataForCurrentPlayer(0, 3, new LevelDynamicData(true, 1f, true, true, false, 9f));
        Engine.LoadSceneNow("World0Level3");
        JumpAt(8.5f);
        RunTo(20.1f);
        Run(noSwitch);
        LevelDynamicData saved = Saved(0, 3);
        Assert.True(saved.AllObjectivesCompleted);
        // The saved time stays at the earlier 9 s, so a slower run keeps the better time.
        Assert.Equal(9f, saved.Time);

        Play(0, 2);
        // Output from here on belongs to the tutorial run alone.
        int from = Output.Count;
        JumpAt(8.5f);
        // Close dismisses the tutorial screen that appears after the first gap.
        Run("wait 1.5", "press Close", "wait 0.5");
        JumpToTheFinish(1);
        Assert.Equal("LevelComplete", Scene);
        Assert.Equal(5, LevelCompleteSetup.PickedCoinsCount);
        Assert.True(Saved(0, 2).IsFinished);
        Assert.Equal(0, Saved(0, 2).NumberOfCompletedObjectives);
        // A tutorial finish reports no score.
        Assert.DoesNotContain(Output.Skip(from), l => l.Contains("submitScore"));
    }
}
