/*
 * Carries the parameters for the next level-selection screen (intro animation, world, level and a
 * go-to-next-level flag) in static fields, so values passed to Setup before a scene load are still
 * readable afterwards. LevelSelectionManager reads them in Start. With _useTestSetup enabled,
 * Awake replaces them with inspector values and can reset saved progress.
 */
using UnityEngine;


public class LevelSelectionSetup : Singleton<LevelSelectionSetup> {
	public enum IntroAnimationType {
		None,
		FadeFromBlack,
		MoveUp,
	}

	public bool _useTestSetup;
	[SerializeField]
	private int _testLevelNum;
	[SerializeField]
	private int _testWorldNum;
	[SerializeField]
	private bool _testGoToNextLevel;
	[SerializeField]
	private bool _resetProgress;
	[SerializeField]
	private IntroAnimationType _testIntroAnimationType;

	/// <summary>
	/// Static, so the values do not depend on which instance of the singleton exists when they are
	/// read.
	/// </summary>
	private static IntroAnimationType _introAnimation;

	private static int _levelNum;
	private static int _worldNum;
	private static bool _goToNextLevel;

	public IntroAnimationType IntroAnimation {
		get {
			return _introAnimation;
		}
	}

	public int LevelNum {
		get {
			return _levelNum;
		}
	}

	public int WorldNum {
		get {
			return _worldNum;
		}
	}

	public bool GoToNextLevel {
		get {
			return _goToNextLevel;
		}
	}

	public static void Setup(IntroAnimationType introAnimation, int worldNum, int levelNum, bool goToNextLevel) {
		LevelSelectionSetup._introAnimation = introAnimation;

		LevelSelectionSetup._levelNum = levelNum;
		LevelSelectionSetup._worldNum = worldNum;

		LevelSelectionSetup._goToNextLevel = goToNextLevel;
	}

	void Awake() {
		if (_useTestSetup) {
			UnityEngine.Debug.LogWarning("Using test setup");
			// Overwrites any values set by a previous Setup call with the inspector test values.
			LevelSelectionSetup.Setup(_testIntroAnimationType, _testWorldNum, _testLevelNum, _testGoToNextLevel);

			if (_resetProgress) {
				GameDataManager.Instance.ResetProgress();
			}
		}
	}
}
