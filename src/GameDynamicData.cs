/*
 * Serializable save state holding one record per player and the index of the current player.
 * Player records are created on first access, so the lookup always hands back a record.
 */
using UnityEngine;
using System;

[Serializable]
public class GameDynamicData 
{
    [SerializeField]
    private PlayerDynamicData[] _players;
    [SerializeField]
    private int _currentPlayerNum;

    public int CurrentPlayerNum
    {
        get
        {
            return _currentPlayerNum;
        }
    }

    public PlayerDynamicData CurrentPlayerData
    {
        get
        {
            return PlayerData(CurrentPlayerNum);
        }
    }

    public PlayerDynamicData PlayerData(int playerNum)
    {
        // Length playerNum + 1 is requested so that index playerNum can be read on the next line.
        _players = ArrayHelpers.CreateOrEnlargeArray<PlayerDynamicData>(_players, playerNum + 1);
        if (_players[playerNum] == null)
        {
            _players[playerNum] = new PlayerDynamicData();
        }
        return _players[playerNum];
    }
}
