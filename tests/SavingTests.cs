// Jobs J13 (saving progress), J14 (local settings and audio) and J15 (localization).
using System;
using System.IO;
using System.Linq;
using System.Text;
using NorbeDor;
using Player;
using RenvaNia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through scripted commands to check three things. Level progress is written to a
/// data file when the app pauses or quits, read back on the next launch, cleared by a reset and
/// replaced by base64 cloud data. Local settings start at set defaults, volumes apply at once,
/// tracks fade, and the music-driven objects move with the volume. Texts follow the device
/// language, fall back to English, carry colour tags and use one language font. The tests rely on
/// the shared GameTest helpers Open, Run, Wait, Launch and Look.
/// </summary>
public class SavingTests : GameTest
{
    /// <summary>
    /// Reads an object's local y position, which the settings test uses to see how high the
    /// music-driven movers sit.
    /// </summary>
    private static float Height(string name) { return Commands.Find<Transform>(name).localPosition.y; }

    [Fact]
    public void ProgressIsSavedOnPauseAndQuitReadAtTheNextStartResetAndReplacedFromTheCloud()
    {
        Open("MainMenu");
        PlayerPrefs.SetInt("FirstGameStart", 1);
        string file = Path.Combine(DataPath, "GameDynamicData.dat");
        GameDataManager data = GameDataManager.Instance;
        // The first argument marks the level finished, as the later IsFinished checks show.
        LevelDynamicData first = new LevelDynamicData(true, 1f, false, false, false, 20f);
        data.SetLevelDynamicDataForCurrentPlayer(0, 0, first);
        data.SetPresentedLevelDynamicDataForCurrentPlayer(0, 0, first);
        // A pause event carrying false writes nothing, so the data file must still be absent.
        Engine.Broadcast("OnApplicationPause", false);
        Assert.False(File.Exists(file));
        Engine.Broadcast("OnApplicationPause", true);
        // Pausing writes the file, and its bytes are kept as a snapshot that holds only level 0
        // for the cloud step below.
        byte[] paused = File.ReadAllBytes(file);
        // Level 1 is recorded after the snapshot, so only the save made on quit contains it.
        data.SetLevelDynamicDataForCurrentPlayer(0, 1, GameDataManager.MergeLevelDynamicData(data.LevelDynamicDataForCurrentPlayer(0, 1), new LevelDynamicData(true, 1f, false, false, false, 30.5f)));
        data.SetLastPlayedLevelForCurrentPlayer(0, 1);
        Run("quit");

        // The relaunch reads the file written on quit.
        Launch();
        Run("wait 2.5", "press Start", "wait 1", "press World0", "wait 5");
        Assert.Equal("LevelSelection", Scene);
        // Level selection opens on the last played level (1), and both levels show as done.
        Assert.Equal(1, LevelSelectionSetup.Instance.LevelNum);
        Assert.Equal(2, Look().Count(l => l == "Done: Done"));

        // Fetched again after the relaunch instead of reusing the reference taken before it.
        data = GameDataManager.Instance;
        data.ResetProgress();
        // The reset removes both the file and the progress held in memory.
        Assert.False(File.Exists(file) || data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        ICloudSyncManager.Instance.NewDataLoadedHandler(Convert.ToBase64String(paused));
        Assert.True(data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        // Loading the pause snapshot restores level 0, while level 1 stays unfinished because the
        // snapshot predates it.
        Assert.False(data.LevelDynamicDataForCurrentPlayer(0, 1).IsFinished);
        ICloudSyncManager.Instance.NewDataLoadedHandler(Convert.ToBase64String(Encoding.UTF8.GetBytes("not progress")));
        // Data that cannot be read as progress leaves the loaded progress untouched, and no error
        // is logged.
        Assert.True(data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void SettingsKeepTheirDefaultsVolumesApplyAtOnceTracksFadeAndTheMoversFollowTheMusic()
    {
        Open("MainMenu");
        // All six defaults are compared as one array, so a mismatch shows every value at once.
        Assert.Equal(new object[] { 0.4f, 1f, LocalSettings.GraphicsQualityEnum.Poor, false, false, LeaderboardsManager.LeaderboardScope.Friends },
            new object[] { LocalSettings.MusicVolume, LocalSettings.SoundVolume, LocalSettings.GraphicsQuality, LocalSettings.FlipControls, LocalSettings.ScreenRecording, LocalSettings.LevelSelelectionLeaderboardScope });
        Wait(1.5f);
        AudioSource music = Source<MusicManager>();
        Assert.Equal(0.4f, music.volume, 3);
        // At the default volume of 0.4 the mover sits near 0.28; after the slider sets 0.2 it
        // drops to about 0.14, so its height follows the volume.
        Assert.InRange(Height("RMSMove"), 0.27f, 0.3f);
        float spectrum = Height("SpectrumMover");
        Wait(0.05f);
        // The spectrum mover changes within 0.05 s, so it moves from frame to frame.
        Assert.NotEqual(spectrum, Height("SpectrumMover"));

        Run("press Settings", "wait 0.5");
        // With trace on, each volume change prints a line, which the check below reads.
        Run("trace on", "slide MusicVolume 0.2", "slide SoundVolume 0.3");
        Assert.Equal(0.2f, music.volume, 3);
        Assert.Equal("volume MenuMusic on MusicManager 0.2", Output.Last(l => l.StartsWith("volume MenuMusic")));
        Assert.Equal(0.3f, Source<MenuSoundManager>().volume, 3);

        Run("press Back", "wait 1.5");
        Assert.InRange(Height("RMSMove"), 0.13f, 0.15f);
        // Trace: after 0.05 s the old clip is still fading down from 0.2, after 0.15 s the new
        // clip starts near silence, and after 1.15 s it settles at 0.1 (0.5 passed here with the
        // music volume at 0.2).
        PersistentSingleton<MusicManager>.Instance.FadeToMusic(new AudioClip("LevelMusic", 60f), 0.5f, true, false);
        Wait(0.05f);
        Assert.Equal("MenuMusic", music.clip.name);
        Assert.InRange(music.volume, 0.05f, 0.15f);
        Wait(0.1f);
        Assert.Equal("LevelMusic", music.clip.name);
        Assert.InRange(music.volume, 0f, 0.05f);
        Wait(1f);
        Assert.Equal(0.1f, music.volume, 3);

        // Music off: a new track waits silent, and plays once the volume is up again.
        Run("press Settings", "wait 0.5", "press Music");
        PersistentSingleton<MusicManager>.Instance.FadeToMusic(new AudioClip("OtherMusic", 60f), 1f, true, false);
        Wait(0.5f);
        // Half a second later the new track is still not playing, because music is off.
        Assert.False(music.isPlaying);
        Run("press Music", "wait 1");
        // With music back on, the waiting track plays above 0.39.
        Assert.True(music.isPlaying && music.clip.name == "OtherMusic" && music.volume > 0.39f);

        Game.Reset(DataPath, SystemLanguage.English);
        // After the restart from the same data path the sound volume keeps 0.3, while the music
        // volume reads 0.4.
        Assert.Equal(new[] { 0.4f, 0.3f }, new[] { LocalSettings.MusicVolume, LocalSettings.SoundVolume });

        // In a level, a new sound volume (as the slider sets it) reaches the game's one-shot source and its coin sound.
        Play(0, 3);
        Run("wait 1");
        LocalSettings.SoundVolume = 0.5f;
        Run("wait 0.5");
        // Half a second after the change, both sources report the new volume.
        Assert.Equal(new[] { 0.5f, 0.5f }, new[] { "GameSound", "CoinSound" }.Select(n => Commands.Find<AudioSource>(n).volume));
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void TextsAreInTheDeviceLanguageElseEnglishWithColoursAndTheLanguageFont()
    {
        Assert.Equal(new[] { LanguageCode.DE, LanguageCode.ZH, LanguageCode.ZH, LanguageCode.EN, LanguageCode.Undefined },
            new[] { SystemLanguage.German, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional, SystemLanguage.English, SystemLanguage.Unknown }.Select(l => l.Code()));
        Assert.Equal("Play", LocalizationManager.LocalizedString("MenuStart"));

        // A device in German, a language without strings: the program, started anew, shows the English ones.
        var start = new System.Diagnostics.ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["GAME_DATA_PATH"] = DataPath;
        start.Environment["GAME_LANGUAGE"] = "German";
        start.Environment["GAME_SCENE"] = "MainMenu";
        using (var player = System.Diagnostics.Process.Start(start))
        {
            player.StandardInput.WriteLine("look");
            // Closing input ends the command stream, so the process can exit after look.
            player.StandardInput.Close();
            // The output is read to its end before WaitForExit, so a full pipe cannot stall the
            // child.
            Assert.Contains("Start: Play\n", player.StandardOutput.ReadToEnd());
            player.WaitForExit();
        }

        Open("MainMenu");
        Font font = LocalizationManager.CurrentLanguageFont;
        Assert.NotNull(font);
        // The label uses the very font object the manager returns.
        Assert.Same(font, Commands.Find<Text>("Start/Start").font);
        Assert.Equal("NoSuchKey", LocalizationManager.LocalizedString("NoSuchKey"));
        // An unknown key comes back as the key itself, and a warning is printed.
        Assert.Contains("Warning: Trying to get value for unknown key in localization manager: (NoSuchKey)", Output);

        Run("press Start", "wait 1", "press World0", "wait 1");
        Assert.Same(font, Commands.Find<Text>("Level1/Name").font);
        Open("Help");
        string help = Commands.Find<Text>("HelpText").text;
        Assert.StartsWith("Tap the <color=#D49911>right side</color>", help);
        Assert.Contains("<color=#FF3390>left side</color>", help);
        Assert.Contains("<color=#5f8db8>coins and crystals</color>", help);
        Assert.Same(font, Commands.Find<Text>("HelpText").font);

        // DoubleColorText wraps words alternately in two colour tags, and a single word is left
        // plain.
        DoubleColorText title = Kit.Text("Title", null).gameObject.AddComponent<DoubleColorText>();
        title.Text = "Level complete";
        Assert.Equal("<color=#FF0000>Level</color> <color=#000000>complete</color>", title.Text);
        title.Text = "Up and Over";
        Assert.Equal("<color=#FF0000>Up</color> <color=#000000>and</color> <color=#FF0000>Over</color>", title.Text);
        title.Text = "Reef";
        Assert.Equal("Reef", title.Text);
    }
}
