using System;
using UnityEngine;

public class LocalSettings
{
    // -------------------------------------------------------------------------------------------
    #region Keys
    private static string kLevelSelelectionLeaderboardScopeKey = "LevelSelelectionLeaderboardScope";
    private static string kMusicVolumeKey = "MusicVolume";
    private static string kSoundVolumeKey = "SoundVolume";
    private static string kGraphicsQualityKey = "GraphicsQuality";
    private static string kScreenRecordingKey = "ScreenRecor";
    private static string kFlipControlsKey = "FlipControls";
    #endregion

    // -------------------------------------------------------------------------------------------

    #region GraphicsQualityEnum type
    public enum GraphicsQualityEnum
    {
        Poor,
        Good,
    };
    #endregion

    // -------------------------------------------------------------------------------------------

    #region Properties
    public static LeaderboardsManager.LeaderboardScope LevelSelelectionLeaderboardScope
    {
        get
        {
            return (LeaderboardsManager.LeaderboardScope)PlayerPrefs.GetInt(kLevelSelelectionLeaderboardScopeKey);
        }
        set
        {
            PlayerPrefs.SetInt(kLevelSelelectionLeaderboardScopeKey, (int)value);
            if (LevelSelelectionLeaderboardScopeHasChangedEvent != null)
            {
                LevelSelelectionLeaderboardScopeHasChangedEvent(value);
            }
        }
    }


    public static float MusicVolume
    {
        get
        {
            return PlayerPrefs.GetFloat(kMusicVolumeKey, kDefaultMusicVolume);
        }
        set
        {
            PlayerPrefs.SetFloat(kMusicVolumeKey, value);
            if (MusicVolumeHasChangedEvent != null)
            {
                MusicVolumeHasChangedEvent(value);
            }
        }
    }

    public const float kDefaultMusicVolume = 0.4f;

    public static float SoundVolume
    {
        get
        {
            return PlayerPrefs.GetFloat(kSoundVolumeKey, kDefaultSoundVolume);
        }
        set
        {
            PlayerPrefs.SetFloat(kSoundVolumeKey, value);
            if (SoundVolumeHasChangedEvent != null)
            {
                SoundVolumeHasChangedEvent(value);
            }
        }
    }
    public const float kDefaultSoundVolume = 1.0f;

    public static GraphicsQualityEnum GraphicsQuality
    {
        get
        {
            if (PlayerPrefs.HasKey(kGraphicsQualityKey))
            {
                return (GraphicsQualityEnum) PlayerPrefs.GetInt(kGraphicsQualityKey);
            }
            else
            {
                #if UNITY_IOS
                GraphicsQualityEnum defaultValue = GraphicsQualityEnum.Good;
                #elif UNITY_ANDROID
                GraphicsQualityEnum defaultValue = GraphicsQualityEnum.Poor;
                #else
                GraphicsQualityEnum defaultValue = GraphicsQualityEnum.Good;
                #endif
                return defaultValue;
            }
        }
        set
        {
            PlayerPrefs.SetInt(kGraphicsQualityKey, (int)value);
        }
    }

    public static bool ScreenRecording
    {
        get
        {
            if (PlayerPrefs.HasKey(kScreenRecordingKey))
            {
                return PlayerPrefs.GetInt(kScreenRecordingKey) == 1 ? true : false;
            }
            else
            {
                bool defaultValue = false;
                #if UNITY_IOS
                defaultValue = false;
                #endif
                #if UNITY_ANDROID
                defaultValue = false;
                #endif
                return defaultValue;
            }
        }
        set
        {
            PlayerPrefs.SetInt(kScreenRecordingKey, value ? 1 : 0);
        }
    }

    public static bool FlipControls
    {
        get
        {
            return PlayerPrefs.GetInt(kFlipControlsKey, 0) == 1 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt(kFlipControlsKey, value ? 1 : 0);
        }
    }
    #endregion

    // -------------------------------------------------------------------------------------------
    #region Events

    public static event Action<LeaderboardsManager.LeaderboardScope> LevelSelelectionLeaderboardScopeHasChangedEvent;
    public static event Action<float> MusicVolumeHasChangedEvent;
    public static event Action<float> SoundVolumeHasChangedEvent;

    #endregion
}
