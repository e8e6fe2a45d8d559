/*
 * Counts the level's coins and the picked ones, and relays each pickup as one event.
 */
using System;
using UnityEngine;

public class CoinManager : Singleton<CoinManager>
{
    public event Action CoinWasPickedUpEvent;

    private int _numberOfCoins;
    private int _numberOfPickedCoins;

    public int NumberOfCoins
    {
        get
        {
            return _numberOfCoins;
        }
    }

    public int NumberOfPickedCoins
    {
        get
        {
            return _numberOfPickedCoins;
        }
    }

    /// <summary>
    /// Each registered coin adds one to the total. A coin registered twice is counted twice and
    /// relays its pickups twice.
    /// </summary>
    public void RegisterCoin(Coin coin)
    {
        _numberOfCoins++;
        coin.CoinWasPickedUpEvent += HandleCoinWasPickedUpEvent;
    }

    /// <summary>
    /// The count goes up before the event is raised, so listeners reading NumberOfPickedCoins
    /// already see this pickup.
    /// </summary>
    private void HandleCoinWasPickedUpEvent()
    {
        _numberOfPickedCoins++;

        if (CoinWasPickedUpEvent != null)
        {
            CoinWasPickedUpEvent();
        }
    }
}
