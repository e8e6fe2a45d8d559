/*
 * ScriptableObject describing one world: its ordered level assets, a display name and a special
 * always-unlocked flag, with counts derived from the level array.
 */
using System;
using UnityEngine;

[Serializable]
public class WorldStaticData : ScriptableObject
{
    #region editor serialized settings
    [SerializeField]
    LevelStaticData[] _levels;

    [Header("World")]
    [SerializeField]
    private string _name;

    [SerializeField]
    private bool _isSpecialAndAlwaysUnlock;
    #endregion

    #region properties
    public bool IsSpecialAndAlwaysUnlock
    {
        get { return _isSpecialAndAlwaysUnlock; }
    }

    public LevelStaticData[] Levels
    {
        get { return _levels; }
    }
    public string Name
    {
        get { return _name; }
    }

    public int NumberOfLevels
    {
        get { return _levels.Length; }
    }

    public int NumberOfTutorialLevels
    {
        get
        {
            int number = 0;
            for (int i = 0; i < _levels.Length; ++i)
            {
                // Counts only levels flagged IsTutorial; three levels with two tutorials give 2.
                if (_levels[i].IsTutorial)
                    ++number;
            }
            return number;
        }
    }
    #endregion

}
