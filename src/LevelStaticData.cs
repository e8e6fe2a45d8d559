/*
 * ScriptableObject describing one level: its scene, ID, tutorial flag, gold and silver time
 * limits, unlock requirement and leaderboard IDs. It also has helpers that rank a finish time
 * against the medal limits.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelStaticData : ScriptableObject
{
    #region editor serialized settings
    [SerializeField]
    string _sceneName;

    [SerializeField]
    string _levelID;

    [SerializeField]
    bool _isTutorial;

    [SerializeField]
    float _timeForGoldMedal;

    [SerializeField]
    float _timeForSilverMedal;

    [SerializeField]
    int _chameleonsToUnlock;

	[SerializeField]
	string _leaderboardID;
	[SerializeField]
	string _androidLeaderboardID;
    #endregion

    #region Properties
    public string LevelID
    {
        get { return _levelID; }
    }
    public string SceneName
    {
        get { return _sceneName; }
    }

    public bool IsTutorial
    {
        get { return _isTutorial; }
    }

    public float TimeForGoldMedal
    {
        get { return _timeForGoldMedal; }
    }

    public float TimeForSilverMedal
    {
        get { return _timeForSilverMedal; }
    }

    public int ChameleonsToUnlock
    {
        get { return _chameleonsToUnlock; }
    }
	public string LeaderboardID
	{
		get {return _androidLeaderboardID;}
	}

	public string AndroidLeaderboardID
	{
		get {return _androidLeaderboardID;}
	}

    #endregion

    /// <summary>
    /// Lower times are better and the limits are inclusive, which assumes gold ≤ silver. With gold
    /// 30 and silver 45, a time of 30 gives Gold, 40 gives Silver and 50 gives Bronze.
    /// </summary>
    public Medal.MedalTypeEnum MedalTypeForTime(float time)
    {
        if (time <= _timeForGoldMedal)
            return Medal.MedalTypeEnum.Gold;
        else if (time <= _timeForSilverMedal)
            return Medal.MedalTypeEnum.Silver;

        return Medal.MedalTypeEnum.Bronze;
    }

    /// <summary>
    /// Returns the next time to beat: 0 once gold is reached, the gold limit for a silver time, and
    /// the silver limit otherwise. With gold 30 and silver 45, 40 gives 30 and 50 gives 45.
    /// </summary>
    public float NextMedalTimeForTime(float time)
    {
        if (time <= _timeForGoldMedal)
            return 0f;

        if (time <= _timeForSilverMedal)
            return _timeForGoldMedal;

        return _timeForSilverMedal;
    }
}
