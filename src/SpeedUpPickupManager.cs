/*
 * Holds every registered pickup and forwards their pickup events as its own
 * SpeedUpWasPickedUpEvent. Each pickup is active only while its NumberOfObjectivesToUnlockThis is
 * at most the finished objective count.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedUpPickupManager : Singleton<SpeedUpPickupManager>
{
	private int _numberOfFinishedObjectives;
	private List<SpeedUpPickup> _speedUpPickups = new List<SpeedUpPickup>();

	public event System.Action<SpeedUpPickup.SpeedUpPickupTypeEnum> SpeedUpWasPickedUpEvent;
	
	public int NumberOfFinishedObjectives
	{
		set
		{
			_numberOfFinishedObjectives = value;

			if (_speedUpPickups != null)
			{
				// Destroyed pickups compare equal to null in Unity and are dropped before being
				// touched.
				_speedUpPickups.RemoveAll(speedUpPickup => speedUpPickup == null);
				foreach (var speedUpPickup in _speedUpPickups)
				{
					// A pickup needing 3 stays hidden at 2 finished objectives and is shown once
					// the count is set to 3.
					speedUpPickup.gameObject.SetActive(speedUpPickup.NumberOfObjectivesToUnlockThis <= _numberOfFinishedObjectives);
				}
			}
		}
	}

	public void Register(SpeedUpPickup speedUpPickup)
	{
		speedUpPickup.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;
		_speedUpPickups.Add(speedUpPickup);
		speedUpPickup.gameObject.SetActive(speedUpPickup.NumberOfObjectivesToUnlockThis <= _numberOfFinishedObjectives);
	}

	void HandleSpeedUpWasPickedUpEvent (SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType)
	{
		if (SpeedUpWasPickedUpEvent != null)
		{
			SpeedUpWasPickedUpEvent(speedUpPickupType);
		}
	}
}
