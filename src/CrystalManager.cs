/*
 * Counts the level's crystals and the picked ones, and relays each pickup as one event.
 */
using System;
using UnityEngine;

public class CrystalManager : Singleton<CrystalManager>
{
    public event Action CrystalWasPickedUpEvent;

    private int _numberOfCrystals;
    private int _numberOfPickedCrystals;

    public int NumberOfCrystals
    {
        get
        {
            return _numberOfCrystals;
        }
    }

    public int NumberOfPickedCrystals
    {
        get
        {
            return _numberOfPickedCrystals;
        }
    }

    /// <summary>
    /// Each Crystal calls this in its Start, so the total counts only crystals that have started. A
    /// crystal registered twice is counted twice.
    /// </summary>
    public void RegisterCrystal(Crystal crystal)
    {
        _numberOfCrystals++;
        crystal.CrystalWasPickedUpEvent += HandleCrystalWasPickedUpEvent;
    }

    /// <summary>
    /// The count goes up before the relay, so listeners reading NumberOfPickedCrystals already
    /// include this pickup. Nothing is relayed when no one listens.
    /// </summary>
    private void HandleCrystalWasPickedUpEvent()
    {
        _numberOfPickedCrystals++;

        if (CrystalWasPickedUpEvent != null)
        {
            CrystalWasPickedUpEvent();
        }
    }
}
