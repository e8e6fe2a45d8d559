// Jobs J10 (Settings), J11 (Credits and Help) and J12 (the rate request), driven as a user would.
using System.IO;
using System.Linq;
using Player;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Presses the Settings, Credits, Help and rate-request screens as a user would and checks what
/// each control does. Every toggle and slider value is stored and shown again after leaving and
/// returning, and volumes reach the audio sources at once. The reset asks for confirmation before
/// deleting the progress file and the achievements key. Credits scroll down and back, Help shows
/// the support id, and each rate button returns to level selection with its own effect on later
/// requests.
/// </summary>
public class SettingsTests : GameTest
{
    [Fact]
    public void SettingsStoreEachChangeApplyVolumesAtOnceAndResetAsksFirst()
    {
        Open("MainMenu");
        Run("press Settings", "wait 0.5");
        Assert.Equal("Settings", Scene);
        Assert.True(Source<MusicManager>().isPlaying);
        Run("press Sound", "press Music");
        // Sound off sets the menu sound source to zero, and Music off stops the music source.
        Assert.Equal(0f, Source<MenuSoundManager>().volume);
        Assert.False(Source<MusicManager>().isPlaying);
        Run("press Sound", "press Music", "slide SoundVolume 0.5", "slide MusicVolume 0.2");
        Assert.Equal(0.5f, Source<MenuSoundManager>().volume);
        Assert.True(Source<MusicManager>().isPlaying);
        Assert.Contains("BatterySaverLabel: Battery saver - On", Look());
        Run("press BatterySaver");
        Assert.Contains("BatterySaverLabel: Battery saver - Off", Look());
        // Turning the battery saver off switches graphics quality to Good.
        Assert.Equal(LocalSettings.GraphicsQualityEnum.Good, LocalSettings.GraphicsQuality);
        Run("press FlipControls", "press ScreenRecording", "press GooglePlay");
        // The first press of this toggle signs the player out, and the press further down signs
        // back in.
        Assert.False(PlayGameServices.isSignedIn());
        Run("press Back", "wait 0.5", "press Settings", "wait 0.5");
        // The lines are filtered to toggle states and volumes and then sorted, so their order on
        // screen does not matter.
        Assert.Equal(new[] { "BatterySaver: off", "FlipControls: on", "GooglePlay: off", "Music: on", "MusicVolume: 0.2", "ScreenRecording: on", "Sound: on", "SoundVolume: 0.5" },
            Look().Where(l => l.Contains(": o") || l.Contains("Volume:")).Order());
        Assert.True(LocalSettings.FlipControls && LocalSettings.ScreenRecording);
        Run("press GooglePlay");
        Assert.True(PlayGameServices.isSignedIn());

        GameDataManager data = PersistentSingleton<GameDataManager>.Instance;
        data.SetLevelDynamicDataForCurrentPlayer(0, 0, new LevelDynamicData(true, 1f, true, false, false, 20f));
        data.Save();
        // Progress and an achievements key are created so the reset has something to delete.
        PlayerPrefs.SetString("AchievementsDynamicData", "x");
        Run("press Yes");
        // Yes is not shown before ResetProgress is pressed, so the command reports that no such
        // button is active.
        Assert.Contains("no active button or toggle named Yes", Output);
        // Both No and Escape cancel the reset, leaving progress and the scene unchanged.
        Run("press ResetProgress", "press No", "wait 0.5", "press ResetProgress", "key Escape", "wait 0.5");
        Assert.True(data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        Assert.Equal("Settings", Scene);
        Run("press ResetProgress", "press Yes", "wait 0.5");
        Assert.False(data.LevelDynamicDataForCurrentPlayer(0, 0).IsFinished);
        Assert.False(File.Exists(Path.Combine(DataPath, "GameDynamicData.dat")) || PlayerPrefs.HasKey("AchievementsDynamicData"));
        // After confirming, the question and its buttons are gone from the screen.
        Assert.DoesNotContain(Look(), l => l.StartsWith("Yes") || l.StartsWith("ResetQuestion"));
        Run("press Back", "wait 0.5");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void CreditsScrollAndBounceHelpShowsTheSupportIdAndBothGoBackToSettings()
    {
        Open("Settings");
        Run("press Credits", "wait 0.5");
        Assert.Equal("Credits", Scene);
        string credits = Commands.Find<Text>("CreditsText").text;
        Assert.StartsWith("Credits\n\n<color=#000000><size=35>Game</size></color>\n", credits);
        Assert.Contains("Betatesters</size></color>\nEmil Brenner\n", credits);
        Assert.Equal(NoodleNewsClient.GetSupportIdentifier(), Commands.Find<Text>("CreditsID").text);
        ScrollRect scroll = Commands.Find<ScrollRect>("Credits");
        float top = scroll.verticalNormalizedPosition, lowest = top;
        // Polls every half second, for at most 20 seconds, while the position keeps falling, and
        // stops once it rises again.
        for (int i = 0; i < 40 && scroll.verticalNormalizedPosition <= lowest; i++)
        {
            lowest = scroll.verticalNormalizedPosition;
            Wait(0.5f);
        }
        // The credits start at the top, reach the bottom and then bounce back up.
        Assert.True(top > 0.99f && lowest < 0.01f && scroll.verticalNormalizedPosition > lowest);
        Run("press Back", "wait 0.5", "press Help", "wait 1.5");
        Assert.Equal("Help", Scene);
        Assert.Contains("SupportID: " + NoodleNewsClient.GetSupportIdentifier(), Look());
        Run("key Escape", "wait 0.5");
        Assert.Equal("Settings", Scene);
    }

    [Fact]
    public void RateRequestIsRecordedAndEachButtonGoesOnAskingNeverAgainOrLater()
    {
        foreach (string button in new[] { "AskLater", "NoThanks", "Rate" })
        {
            // Sets the scene each rate button returns to.
            RateOnTheAppStoreMenuSetup.Setup("LevelSelection");
            Open("RateOnTheAppStore");
            Wait(0.1f);
            // Opening the screen alone records the request, so it is not due again.
            Assert.False(RateOnTheAppStoreManager.ShouldShowRateRequest);
            // The stored timestamp is deleted so the result after the press depends only on the
            // button.
            PlayerPrefs.DeleteKey("PreviousReviewRequestTimestamp");
            Run("press " + button, "wait 0.5");
            Assert.Equal("LevelSelection", Scene);
            Assert.Equal(button == "AskLater", RateOnTheAppStoreManager.ShouldShowRateRequest);
            Assert.Equal(button == "Rate", Output.Exists(l => l.StartsWith("OpenURL: http")));
            // All preferences are cleared so each button starts from the same state.
            PlayerPrefs.DeleteAll();
        }
    }
}
