/*
 * Records the chosen world and level in MainGameSetup, then either shows a one-time hint scene,
 * passing it the level's scene name, or loads the level scene after at least minTransitionDuration
 * seconds. The speed-up-pickups hint is checked before the late-colour-switch hint, so at most one
 * hint is shown per load, and it is marked as shown before the transition starts.
 */
using UnityEngine;


public class MainGameSceneLoader : PersistentSingleton<MainGameSceneLoader> {
	public void LoadMainGameScene(int worldNum, int levelNum, float minTransitionDuration) {
		LevelStaticData levelStaticData = GameDataManager.Instance.LevelStaticData(worldNum, levelNum);

		MainGameSetup.Setup(worldNum, levelNum);

		if (HintsManager.ShouldShowSpeedUpPickupsHint(worldNum, levelNum)) {
			HintsManager.SpeedUpPickupsHintWasShown();

			HintMenuSetup.Setup(HintsManager.HintsEnum.SpeedUpPickups, levelStaticData.SceneName);
			GameScenesManager.TransitionToScene("HintMenu", minTransitionDuration);
		} else if (HintsManager.ShouldShowLateColorSwitchHint(worldNum, levelNum)) {
			HintsManager.LateColorSwitchHintWasShown();

			HintMenuSetup.Setup(HintsManager.HintsEnum.LateColorSwitch, levelStaticData.SceneName);
			GameScenesManager.TransitionToScene("HintMenu", minTransitionDuration);
		} else {
			GameScenesManager.LoadSceneAfterDelay(levelStaticData.SceneName, minTransitionDuration);
		}
	}
}
