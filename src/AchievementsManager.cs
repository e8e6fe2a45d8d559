using UnityEngine;
using System;
using System.IO;
using NorbeDor;
using System.Collections.Generic;

[Serializable]
public class AchievementsDynamicData
{
    [SerializeField]
    private Dictionary<string, float> _reportedAchievements = new Dictionary<string, float>();

    public void SetAchievementProgress(string achievementID, float percent)
    {
        _reportedAchievements[achievementID] = percent;
    }

    public float this[string achievementID]
    {
        get
        {
            if (_reportedAchievements.ContainsKey (achievementID))
            {
                return _reportedAchievements[achievementID];
            }
            return 0;
        }
    }
    
    public void Clear ()
    {
        _reportedAchievements.Clear();
    }
}

public class AchievementsManager
{
    private const string kAchievementsDynamicDataFileName = "Achievements.dat";
    private const string kAchievementsDynamicDataKey = "AchievementsDynamicData";

    private const string kCompleteAllObjectivesInWorld0AchievementID = "CgkI4uqFrrgbEAIQAQ";
    private const string kCollectAllCoinsInWorld0AchievementID = "CgkI4uqFrrgbEAIQAg";
    private const string kCollectAllCrystalsInWorld0AchievementID = "CgkI4uqFrrgbEAIQAw";
    private const string kCompleteAllObjectivesSomewhereAchievementID = "CgkI4uqFrrgbEAIQBA";
    private const string k3StarsSomewhereAchievementID = "CgkI4uqFrrgbEAIQBQ";
    private const string k3StarsEverywhereInWorld0AchievementID = "CgkI4uqFrrgbEAIQBg";
    private const string kFinishHalfOfWorld0AchievementID = "CgkI4uqFrrgbEAIQBw";
    private const string kFinishTheWorld0AchievementID = "CgkI4uqFrrgbEAIQCA";

    private const string kCompleteAllObjectivesInWorld1AchievementID = "CgkI4uqFrrgbEAIQFA";
    private const string kCollectAllCoinsInWorld1AchievementID = "CgkI4uqFrrgbEAIQFQ";
    private const string kCollectAllCrystalsInWorld1AchievementID = "CgkI4uqFrrgbEAIQFg";
    private const string kFinishTheWorld1AchievementID = "CgkI4uqFrrgbEAIQGA";
    private const string k3StarsEverywhereInWorld1AchievementID = "CgkI4uqFrrgbEAIQFw";

    public static void CheckAndReportNewAchievements(PlayerDynamicData playerDynamicData,  GameStaticData gameStaticData)
    {
        //check for reported achievements
        AchievementsDynamicData achievementsDynamicData = LoadAchievementsDynamicData();
        if (achievementsDynamicData == null)
        {
            achievementsDynamicData = new AchievementsDynamicData();
        }

        // achievement: Goat Late - Complete all objectives in World 0
        string achievementID = kCompleteAllObjectivesInWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllObjectivesInWorldCompleted(playerDynamicData, gameStaticData, 0))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: Tycoon Shoppy - Collect all coins in World 0
        achievementID = kCollectAllCoinsInWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllCoinsInWorldPicked(playerDynamicData, gameStaticData, 0))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: Crystalia - Collect all crystals in World 0
        achievementID = kCollectAllCrystalsInWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllCrystalsInWorldPicked(playerDynamicData, gameStaticData, 0))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: Aurelius - Get all 3 stars in World 0
        achievementID = k3StarsEverywhereInWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllStarsInWorldReceived(playerDynamicData, gameStaticData, 0))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: God of Tipsdom - Finish half of World 0
        achievementID = kFinishHalfOfWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && playerDynamicData.WorldData(0).NumberOfFinishedLevels >= gameStaticData.Worlds[0].NumberOfLevels / 2)
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: I Cube You - Finish the World 0
        achievementID = kFinishTheWorld0AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && playerDynamicData.WorldData(0).NumberOfFinishedLevels >= gameStaticData.Worlds[0].NumberOfLevels)
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }

        // achievement: Saint of Fonar - Complete all objectives in World 1
        achievementID = kCompleteAllObjectivesInWorld1AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllObjectivesInWorldCompleted(playerDynamicData, gameStaticData, 1))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: Abraham Lingot - Collect all coins in World 1
        achievementID = kCollectAllCoinsInWorld1AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllCoinsInWorldPicked(playerDynamicData, gameStaticData, 1))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: You Crystal Queen - Collect all crystals in World 1
        achievementID = kCollectAllCrystalsInWorld1AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllCrystalsInWorldPicked(playerDynamicData, gameStaticData, 1))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: Aurelius - Get all 3 stars in World 1
        achievementID = k3StarsEverywhereInWorld1AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && AllStarsInWorldReceived(playerDynamicData, gameStaticData, 1))
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }
        // achievement: I Cube You - Finish the World 1
        achievementID = kFinishTheWorld1AchievementID;
        if (achievementsDynamicData[achievementID] < 100 && playerDynamicData.WorldData(1).NumberOfFinishedLevels >= gameStaticData.Worlds[1].NumberOfLevels)
        {
            GameCenterManager.Instance.ReportAchievement(achievementID, 100);
            achievementsDynamicData.SetAchievementProgress(achievementID, 100);
        }

        // achievement: Bluebeard's Gold - Complete all objectives on any level
        achievementID = kCompleteAllObjectivesSomewhereAchievementID;
        if (achievementsDynamicData[achievementID] < 100)
        {
            bool achievementReceived = false;
            for (int worldNum = 0; !achievementReceived && worldNum < gameStaticData.Worlds.Length; worldNum++)
            {
                for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
                {
                    if (!gameStaticData.Worlds[worldNum].Levels[levelNum].IsTutorial && 
                         playerDynamicData.WorldData(worldNum).LevelData(levelNum).AllObjectivesCompleted)
                    {
                        achievementReceived = true;
                        break;
                    }
                }
            }
            if (achievementReceived)
            {
                GameCenterManager.Instance.ReportAchievement(achievementID, 100);
                achievementsDynamicData.SetAchievementProgress(achievementID, 100);
            }
        }
        // achievement: Speedracer - Get 3 stars on any level
        achievementID = k3StarsSomewhereAchievementID;
        if (achievementsDynamicData[achievementID] < 100)
        {
            bool achievementReceived = false;
            for (int worldNum = 0; !achievementReceived && worldNum < gameStaticData.Worlds.Length; worldNum++)
            {
                for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
                {
                    LevelStaticData levelStaticData = gameStaticData.Worlds[worldNum].Levels[levelNum];
                    LevelDynamicData levelDynamicData = playerDynamicData.WorldData(worldNum).LevelData(levelNum);
                    if (!levelStaticData.IsTutorial && levelDynamicData.IsFinished && levelDynamicData.Time <= levelStaticData.TimeForGoldMedal)
                    {
                        achievementReceived = true;
                        break;
                    }
                }
            }
            if (achievementReceived)
            {
                GameCenterManager.Instance.ReportAchievement(achievementID, 100);
                achievementsDynamicData.SetAchievementProgress(achievementID, 100);
            }
        }

        // update game center achievements
        SaveAchievementsDynamicData(achievementsDynamicData);
        GameCenterManager.Instance.LoadAchievements();
    }

    public static void ResetAchievements ()
    {
        #if UNITY_ANDROID
        PlayerPrefs.DeleteKey(kAchievementsDynamicDataKey);
        #endif

        #if UNITY_IOS
        string path = Application.persistentDataPath + "/" + kAchievementsDynamicDataFileName;
        File.Delete(path);
        #endif

        GameCenterManager.Instance.ResetAchievements();
    }

    #region Internal
    private static bool AllCoinsInWorldPicked(PlayerDynamicData playerDynamicData, GameStaticData gameStaticData, int worldNum)
    {
        //check objectives
        for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
        {
            if (!gameStaticData.Worlds[worldNum].Levels[levelNum].IsTutorial && 
                !playerDynamicData.WorldData(worldNum).LevelData(levelNum).Objective(LevelDynamicData.ObjectiveEnum.Coins))
            {
                return false;
            }
        }
        return true;
    }

    private static bool AllCrystalsInWorldPicked(PlayerDynamicData playerDynamicData, GameStaticData gameStaticData, int worldNum)
    {
        //check objectives
        for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
        {
            if (!gameStaticData.Worlds[worldNum].Levels[levelNum].IsTutorial && 
                !playerDynamicData.WorldData(worldNum).LevelData(levelNum).Objective(LevelDynamicData.ObjectiveEnum.Crystals))
            {
                return false;
            }
        }
        return true;
    }

    private static bool AllObjectivesInWorldCompleted(PlayerDynamicData playerDynamicData, GameStaticData gameStaticData, int worldNum)
    {
        //check levels
        int numOfLevels = gameStaticData.Worlds[worldNum].NumberOfLevels;
        int numOfTutorialLevels = 0;
        for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
        {
            if (gameStaticData.Worlds[worldNum].Levels[levelNum].IsTutorial)
            {
                numOfTutorialLevels++;
            }
        }
        int numCompleatableObjectives = (numOfLevels - numOfTutorialLevels) * LevelDynamicData.kNumberOfObjectives;

        return playerDynamicData.WorldData(worldNum).NumberOfCompletedObjectives >= numCompleatableObjectives;
    }

    private static bool AllStarsInWorldReceived(PlayerDynamicData playerDynamicData, GameStaticData gameStaticData, int worldNum)
    {
        //check progress
        for (int levelNum = 0; levelNum < gameStaticData.Worlds[worldNum].Levels.Length; levelNum++)
        {
            LevelStaticData levelStaticData = gameStaticData.Worlds[worldNum].Levels[levelNum];
            LevelDynamicData levelDynamicData = playerDynamicData.WorldData(worldNum).LevelData(levelNum);

            if (!levelStaticData.IsTutorial)
            {
                if (!levelDynamicData.IsFinished || levelDynamicData.Time > levelStaticData.TimeForGoldMedal)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private static void RefreshAchievementsDynamicDataWithAchievements (AchievementsDynamicData achievementsDynamicData, Achievement[] achievements)
    {
        if (achievements == null)
        {
            return;
        }

        achievementsDynamicData.Clear();
        foreach (Achievement achievement in achievements)
        {
            achievementsDynamicData.SetAchievementProgress(achievement.Identifier, achievement.PercentComplete);
        }
    }

    private static AchievementsDynamicData LoadAchievementsDynamicData ()
    {
        return null;
    }

    private static void SaveAchievementsDynamicData (AchievementsDynamicData achievementsDynamicData)
    {
    }
    #endregion
}
