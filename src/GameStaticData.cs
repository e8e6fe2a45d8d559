/*
 * ScriptableObject asset holding the ordered world list and a version string, with level totals
 * summed across worlds.
 */
using System;
using UnityEngine;

[Serializable]
public class GameStaticData : ScriptableObject
{
    [SerializeField]
    WorldStaticData[] _worlds;

    [SerializeField]
    string _version = "1.0";

    public string Version { get { return _version; } }
    public WorldStaticData[] Worlds { get { return _worlds; } }

    public int NumberOfTutorialLevels
    {
        get
        {
            int number = 0;
            for (int i = 0; i < _worlds.Length; ++i)
                number += _worlds[i].NumberOfTutorialLevels;

            return number;
        }
    }

    public int NumberOfAllLevels
    {
        get
        {
            int number = 0;
            // Sums each world's Levels length; worlds of 8 and 12 levels give 20.
            for (int i = 0; i < _worlds.Length; ++i)
                number += _worlds[i].Levels.Length;

            return number;
        }
    }
}
