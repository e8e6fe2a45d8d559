/*
 * Decides whether the current player should see one of the two gameplay hints for a given world
 * and level, and records that a hint was shown. Each check reads the player's saved shown flag
 * first, then rules out tutorial levels, then looks at how many of that level's objectives the
 * player has completed.
 */
using UnityEngine;

public class HintsManager
{
	
	#region public members
	
	public enum HintsEnum
	{
		None,
		SpeedUpPickups,
		LateColorSwitch,
	}
	
	#endregion
	
	#region public methods
	
	public static bool ShouldShowSpeedUpPickupsHint(int worldNum, int levelNum)
	{
		if (PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SpeedUpPickupsHintWasShown)
		{
			return false;
		}
		
		var staticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		if (staticData.IsTutorial)
		{
			return false;
		}
		
		LevelDynamicData dynamicData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
		// The speed-up hint needs at least one completed objective in the level.
		if (dynamicData.NumberOfCompletedObjectives == 0)
		{
			return false;
		}
		
		return true;
	}
	
	public static void SpeedUpPickupsHintWasShown()
	{
		// Once the flag is set, ShouldShowSpeedUpPickupsHint returns false for this player from
		// then on.
		PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SetSpeedUpPickupsHintWasShown();
	}
	
	public static bool ShouldShowLateColorSwitchHint(int worldNum, int levelNum)
	{
		if (PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.LateColorSwitchHintWasShown)
		{
			return false;
		}
		
		var staticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
		
		if (staticData.IsTutorial)
		{
			return false;
		}
		
		LevelDynamicData dynamicData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
		// The late color switch hint is offered only when exactly three objectives are completed.
		if (dynamicData.NumberOfCompletedObjectives == 3)
		{
			return true;
		}
		
		return false;
	}
	
	public static void LateColorSwitchHintWasShown()
	{
		PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData.SetLateColorSwitchHintWasShown();
	}
	
	#endregion
	

	
}
