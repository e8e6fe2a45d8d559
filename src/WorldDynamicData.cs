/*
 * Serializable per-world progress for one player. It holds two parallel arrays of level records,
 * one for actual results and one for what has been presented, and a flag for whether the world's
 * unlock was shown. Readers and setters grow their array on demand to max(index + 1, 20), and
 * readers fill empty slots with a new record. The count properties skip null slots and return 0
 * when an array was never created.
 */
using UnityEngine;
using System;

[Serializable]
public class WorldDynamicData
{
    /// <summary>
    /// Minimum array length, so the first access to any level below 20 allocates all 20 slots at
    /// once.
    /// </summary>
    const int kDefaultNumberOfLevels = 20;
    #region editor serialized settings
    [SerializeField]
    LevelDynamicData[] _levelsData;

    [SerializeField]
    LevelDynamicData[] _presentedLevelsData;
    [SerializeField]
    bool _unlockWasShown;
    #endregion

    #region Properties

    public bool UnlockWasShown
    {
        get { return _unlockWasShown; }
    }

    public int NumberOfCompletedObjectives
    {
        get
        {
            if (_levelsData == null)
                return 0;
            else
            {
                int number = 0;
                for (int i = 0; i < _levelsData.Length; ++i)
                {
                    // Slots can be null, because growing leaves new entries empty until a level is
                    // read, and a setter may store null.
                    if (_levelsData[i] == null)
                        continue;

                    number += _levelsData[i].NumberOfCompletedObjectives;
                }

                return number;
            }
        }
    }

    public int NumberOfPresentedCompletedObjectives
    {
        get
        {
            if (_presentedLevelsData == null)
                return 0;
            else
            {
                int number = 0;
                for (int i = 0; i < _presentedLevelsData.Length; ++i)
                {
                    if (_presentedLevelsData[i] == null)
                        continue;

                    number += _presentedLevelsData[i].NumberOfCompletedObjectives;
                }

                return number;
            }
        }
    }

    public int NumberOfPresentedFinishedLevels
    {
        get
        { 
            if (_presentedLevelsData == null)
                return 0;

            int number = 0;
            for (int i = 0; i < _presentedLevelsData.Length; ++i)
            {
                if (_presentedLevelsData[i] == null)
                    continue;

                if (_presentedLevelsData[i].IsFinished)
                    ++number;
            }

            return number;
        }
    }

    public int NumberOfFinishedLevels
    {
        get
        {
            if (_levelsData == null)
                return 0;

            int number = 0;
            for (int i = 0; i < _levelsData.Length; ++i)
            {
                if (_levelsData[i] == null)
                    continue;

                if (_levelsData[i].IsFinished)
                    ++number;
            }

            return number;
        }
    }
    #endregion

    public LevelDynamicData LevelData(int levelNumn)
    {
        // The array grows to max(levelNum + 1, 20), so level 3 gives 20 slots and level 25 gives
        // 26. The result is assigned back to the field on every call.
        _levelsData = ArrayHelpers.CreateOrEnlargeArray(_levelsData, Math.Max(levelNumn + 1, kDefaultNumberOfLevels));

        // Reading stores a new record in an empty slot, so the result is not null and the call
        // changes the data.
        if(_levelsData[levelNumn] == null)
            _levelsData[levelNumn] = new LevelDynamicData();

        return _levelsData[levelNumn];
    }

    public LevelDynamicData PresentedLevelData(int levelNum)
    {
        _presentedLevelsData = ArrayHelpers.CreateOrEnlargeArray(_presentedLevelsData, Math.Max(levelNum + 1, kDefaultNumberOfLevels));

        if (_presentedLevelsData[levelNum] == null)
            _presentedLevelsData[levelNum] = new LevelDynamicData();

        return _presentedLevelsData[levelNum];
    }

    /// <summary>
    /// Stores the given reference as is, replacing any existing record with no merging.
    /// </summary>
    public void SetLevelData(int levelNum, LevelDynamicData data)
    {
        _levelsData = ArrayHelpers.CreateOrEnlargeArray(_levelsData, Math.Max(levelNum + 1, kDefaultNumberOfLevels));
        _levelsData[levelNum] = data;
    }

    public void SetPresentedLevelData(int levelNum, LevelDynamicData data)
    {
        _presentedLevelsData = ArrayHelpers.CreateOrEnlargeArray(_presentedLevelsData, Math.Max(levelNum + 1, kDefaultNumberOfLevels));
        _presentedLevelsData[levelNum] = data;
    }

    public void MarkUnlockWasShown()
    {
        _unlockWasShown = true;
    }
}
