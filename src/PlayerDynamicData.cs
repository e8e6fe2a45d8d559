/*
 * Serializable per-player save state: an array of per-world records, plus the last-played world
 * and level and two hint flags. WorldData creates a world record the first time it is requested.
 * The totals only sum the worlds already present, skip null slots and return 0 while no array
 * exists. The hint flags have setters that can only set them to true.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerDynamicData
{
    [SerializeField]
    private WorldDynamicData[] _worlds;
    [SerializeField]
    private int _lastPlayedLevelNum;
    [SerializeField]
    private int _lastPlayedWorldNum;
    [SerializeField]
    private bool _speedUpPickupsHintWasShown;
    [SerializeField]
    private bool _lateColorSwitchHintWasShown;
    [SerializeField]
    private bool _firstGameStart;

    #region Properties
    public int LastPlayedLevelNum
    {
        get
        {
            return _lastPlayedLevelNum;
        }
    }

    public int LastPlayedWorldNum
    {
        get
        {
            return _lastPlayedWorldNum;
        }
    }

    public bool SpeedUpPickupsHintWasShown
    {
        get
        {
            return _speedUpPickupsHintWasShown;
        }
    }

    public bool LateColorSwitchHintWasShown
    {
        get
        {
            return _lateColorSwitchHintWasShown;
        }
    }

    public bool FirstGameStart
    {
        get
        {
            return _firstGameStart;
        }
    }

    /// <summary>
    /// Sums each present world's finished-level count. Unlike WorldData, reading this never creates
    /// records.
    /// </summary>
    public int NumberOfFinishedLevels
    {
        get
        {
            if (_worlds == null)
            {
                return 0;
            }

            int numFinishedLevels = 0;
            for (int worldNum = 0; worldNum < _worlds.Length; worldNum++)
            {
                WorldDynamicData worldDynamicData = _worlds[worldNum];

                if (worldDynamicData != null)
                {
                    numFinishedLevels += worldDynamicData.NumberOfFinishedLevels;
                }
            }
            return numFinishedLevels;
        }
    }

    /// <summary>
    /// Sums the completed objectives of the worlds present. The achievement checks compare
    /// per-world counts of this kind against non-tutorial levels times three.
    /// </summary>
    public int NumberOfCompletedObjectives
    {
        get
        {
            if (_worlds == null)
            {
                return 0;
            }

            int numObjectives = 0;
            for (int worldNum = 0; worldNum < _worlds.Length; worldNum++)
            {
                WorldDynamicData worldDynamicData = _worlds[worldNum];

                if (worldDynamicData != null)
                {
                    numObjectives += worldDynamicData.NumberOfCompletedObjectives;
                }
            }
            return numObjectives;
        }
    }

    /// <summary>
    /// Works like NumberOfCompletedObjectives, but sums each world's presented counts.
    /// </summary>
    public int NumberOfPresentedCompletedObjectives
    {
        get
        {
            if (_worlds == null)
            {
                return 0;
            }

            int numPresentedObjectives = 0;
            for (int worldNum = 0; worldNum < _worlds.Length; worldNum++)
            {
                WorldDynamicData worldDynamicData = _worlds[worldNum];

                if (worldDynamicData != null)
                {
                    numPresentedObjectives += worldDynamicData.NumberOfPresentedCompletedObjectives;
                }
            }
            return numPresentedObjectives;
        }
    }
    #endregion

    //----------------------------------------------------------------------------------------
    #region External

    public WorldDynamicData WorldData(int worldNum)
    {
        // Length worldNum + 1 is requested so that index worldNum can be read next. Because a slot
        // may still be null, the record is created below on first request.
        _worlds = ArrayHelpers.CreateOrEnlargeArray<WorldDynamicData>(_worlds, worldNum + 1);
        if (_worlds[worldNum] == null)
        {
            _worlds[worldNum] = new WorldDynamicData();
        }
        return _worlds[worldNum];
    }

    /// <summary>
    /// The arguments are world then level, the reverse of the field order; both indices are stored
    /// together.
    /// </summary>
    public void SetLastPlayedLevel (int worldNum, int levelNum)
    {
        _lastPlayedLevelNum = levelNum;
        _lastPlayedWorldNum = worldNum;
    }

    /// <summary>
    /// One-way: no member clears this flag.
    /// </summary>
    public void SetSpeedUpPickupsHintWasShown ()
    {
        _speedUpPickupsHintWasShown = true;
    }

    public void SetLateColorSwitchHintWasShown ()
    {
        _lateColorSwitchHintWasShown = true;
    }
    #endregion
}
