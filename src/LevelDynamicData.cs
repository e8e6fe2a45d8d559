/*
 * Per-level progress record: a finished flag, progress, time and three objective flags indexed by
 * ObjectiveEnum. No member changes a record after construction. The static With helpers copy every
 * field into a new record except the one being replaced. Equals compares time and objectives when
 * both records are finished, and only progress when neither is; the hash follows the same split.
 */
using UnityEngine;

[System.Serializable]
public class LevelDynamicData 
{
    public enum ObjectiveEnum
    {
        Coins,
        Crystals,
        NoColorSwitch
    }

    /// <summary>
    /// This must equal the number of ObjectiveEnum members, because the constructor sizes the array
    /// with it and the enum values index that array.
    /// </summary>
    public const int kNumberOfObjectives = 3;

    [SerializeField]
    private bool[] _objectives;
    [SerializeField]
    private float _progress;
    [SerializeField]
    private float _time;
    [SerializeField]
    private bool _finished;

    public LevelDynamicData () : this(false, 0, false, false, false, 0)
    {
    }

    /// <summary>
    /// Time comes last, after the three objective flags. For example, (true, 1, false, false,
    /// false, 100) means finished, progress 1, no objectives done and time 100.
    /// </summary>
    public LevelDynamicData (bool finished, float progress, bool coins, bool crystals, bool noColorSwitch, float time)
    {
        _finished = finished;
        _progress = progress;
        _objectives = new bool[kNumberOfObjectives];
        _objectives[(int)ObjectiveEnum.Coins] = coins;
        _objectives[(int)ObjectiveEnum.Crystals] = crystals;
        _objectives[(int)ObjectiveEnum.NoColorSwitch] = noColorSwitch;
        _time = time;
    }

    /// <summary>
    /// The enum is cast to an array index, so a value outside 0..2 throws IndexOutOfRangeException.
    /// </summary>
    public bool Objective (ObjectiveEnum objective)
    {
        return _objectives[(int)objective];
    }

    public bool IsFinished 
    {
        get 
        { 
            return _finished; 
        }
    }

    public float Progress 
    {
        get 
        { 
            return _progress; 
        }
    }

    public float Time 
    {
        get 
        { 
            return _time; 
        }
    }

    /// <summary>
    /// Counts the true flags. For example, coins and crystals set with no-color-switch unset gives
    /// 2.
    /// </summary>
    public int NumberOfCompletedObjectives
    {
        get
        {
            int numberOfCompletedObjectives = 0;
            for (int objectiveNum = 0; objectiveNum < kNumberOfObjectives; objectiveNum++)
            {
                if (_objectives[objectiveNum])
                {
                    numberOfCompletedObjectives ++;
                }
            }
            return numberOfCompletedObjectives;
        }
    }

    public bool AllObjectivesCompleted
    {
        get
        {
            // The constructor sets the array length to kNumberOfObjectives, so this is true only
            // when all three flags are set.
            return NumberOfCompletedObjectives == _objectives.Length;
        }
    }

    /// <summary>
    /// Requires coins, crystals and finished all to be true; the no-color-switch flag itself is not
    /// read.
    /// </summary>
    public bool CanCompleteNoColorSwitchObjective
    {
        get
        {
            return Objective(ObjectiveEnum.Coins) && Objective(ObjectiveEnum.Crystals) && IsFinished;
        }
    }

    public static LevelDynamicData LevelDynamicDataWithFinished (LevelDynamicData levelDynamicData, bool finished)
    {
        // Returns a new record and leaves the given one unchanged. A null argument throws when its
        // properties are read.
        return new LevelDynamicData(finished, levelDynamicData.Progress, levelDynamicData.Objective(ObjectiveEnum.Coins),
            levelDynamicData.Objective(ObjectiveEnum.Crystals), 
            levelDynamicData.Objective(ObjectiveEnum.NoColorSwitch), 
            levelDynamicData.Time);
    }

    public static LevelDynamicData LevelDynamicDataWithProgressAndFinished (LevelDynamicData levelDynamicData, float progress, bool finished)
    {
        return new LevelDynamicData(finished, progress, levelDynamicData.Objective(ObjectiveEnum.Coins),
                                    levelDynamicData.Objective(ObjectiveEnum.Crystals), 
                                    levelDynamicData.Objective(ObjectiveEnum.NoColorSwitch), 
                                    levelDynamicData.Time);
    }

    public static LevelDynamicData LevelDynamicDataWithCoinsObjective (LevelDynamicData levelDynamicData, bool coins)
    {
        return new LevelDynamicData(levelDynamicData.IsFinished, levelDynamicData.Progress, coins,
                                    levelDynamicData.Objective(ObjectiveEnum.Crystals), 
                                    levelDynamicData.Objective(ObjectiveEnum.NoColorSwitch), 
                                    levelDynamicData.Time);
    }

    public static LevelDynamicData LevelDynamicDataWithCrystalsObjective (LevelDynamicData levelDynamicData, bool crystals)
    {
        return new LevelDynamicData(levelDynamicData.IsFinished, levelDynamicData.Progress, 
                                    levelDynamicData.Objective(ObjectiveEnum.Coins), crystals,
                                    levelDynamicData.Objective(ObjectiveEnum.NoColorSwitch), 
                                    levelDynamicData.Time);
    }

    public static LevelDynamicData LevelDynamicDataWithNoColorSwitchObjective (LevelDynamicData levelDynamicData, bool noColorSwitch)
    {
        return new LevelDynamicData(levelDynamicData.IsFinished, levelDynamicData.Progress, 
                                    levelDynamicData.Objective(ObjectiveEnum.Coins),
                                    levelDynamicData.Objective(ObjectiveEnum.Crystals), noColorSwitch,
                                    levelDynamicData.Time);
    }

    /// <summary>
    /// Records whose finished flags differ never compare equal.
    /// </summary>
    public bool Equals(LevelDynamicData p)
    {
        // If parameter is null return false.
        if (p == null)
        {
            return false;
        }

        if (p.IsFinished && IsFinished)
        {
            // Finished records ignore progress. For example, two finished records with progress
            // 0.5 and 1 but the same time and objectives are equal.
            return (_time == p.Time) && 
            (Objective(ObjectiveEnum.Coins) == p.Objective(ObjectiveEnum.Coins)) && 
                (Objective(ObjectiveEnum.Crystals) == p.Objective(ObjectiveEnum.Crystals)) && 
                (Objective(ObjectiveEnum.NoColorSwitch) == p.Objective(ObjectiveEnum.NoColorSwitch));
        }
        else if (!p.IsFinished && !IsFinished)
        {
            // For unfinished records only progress is compared, so time and objective flags are
            // ignored.
            return Progress == p.Progress;
        }
        return false;
    }

    public override int GetHashCode()
    {
        if (IsFinished)
        {
            // Hashes the same fields that Equals compares in this branch, so records that Equals
            // treats as equal get equal hashes.
            return _time.GetHashCode() ^ _objectives[0].GetHashCode() ^ _objectives[1].GetHashCode() ^ _objectives[2].GetHashCode();
        }
        else
        {
            return _progress.GetHashCode();
        }
    }
}
