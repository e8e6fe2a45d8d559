/*
 * Drives the world selection screen. Awake locks each world after world 0 whose unlock has not
 * been shown, unless its static data marks it special and always unlocked. Start plays the intro,
 * then unlocks at most one newly earned world before enabling input. Update handles back presses
 * and keeps the UI selection in step with the input scheme. Pressing a world opens level
 * selection, with a hint alert first when ShouldShowRecommendPlayingWorld1BeforeHalloween is true.
 * Unlock progress is stored per player through MarkUnlockWasShown, so each unlock plays only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using InControl;

public class WorldSelectionManager : MonoBehaviour {

    const int kHalloweenWorldNum = 2;
    const int kLastHalloweenLevelNum = 3;
    const int kLastTuturialLevelNum = 12;

    [SerializeField]
    Animator _animator;

    [SerializeField]
    EventSystem _eventSystem;

	[SerializeField]
	ChameleonCountController _chameleonCountController;

	[SerializeField]
	SimpleAlertController _chameleonsCountAlert;

    [SerializeField]
    SimpleAlertController _RecommendPlayingWorld1BeforeHalloweenAlert;

    [SerializeField]
    WorldPanel[] _worldPanels;

	GameDataManager _gameDataManager;
    GameObject toSelect;

    void Awake () {
        Application.targetFrameRate = 60;
        _gameDataManager = GameDataManager.Instance;
        
        // Both loops start at 1, so world 0 is never locked. If a world's first level is already
        // finished, it is marked as shown, so it gets neither a lock nor an unlock animation.
        for (int i = 1; i < _worldPanels.Length; ++i) {
            WorldDynamicData dynamicData = _gameDataManager.WorldDynamicDataForCurrenctPlayer(i);
            LevelDynamicData firstLevelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(i, 0);
			if (firstLevelDynamicData.IsFinished) {
				dynamicData.MarkUnlockWasShown();
			}
        }
        
        for (int i = 1; i < _worldPanels.Length; ++i) {
            WorldDynamicData dynamicData = _gameDataManager.WorldDynamicDataForCurrenctPlayer(i);
            WorldStaticData staticData = _gameDataManager.WorldStaticData(i);
			if (!dynamicData.UnlockWasShown && !staticData.IsSpecialAndAlwaysUnlock) {
				_worldPanels[i].Lock();	
			}
        }
	}

	/// <summary>
	/// Input stays disabled until UnlockWorldIfNeeded reports completion. This way a panel can't be
	/// pressed while its unlock is still playing.
	/// </summary>
	IEnumerator Start () {
        _eventSystem.enabled = false;
		_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfCompletedObjectives;
		_chameleonCountController.ButtonPressedEvent += () => {
			_chameleonsCountAlert.ShowAlert();
		};
		_animator.SetTrigger("MoveUp");
		// Advances the animator by 0.01 seconds right away, so the MoveUp trigger is acted on now
		// instead of at the next regular animator update.
		_animator.Update(0.01f);
        MenuSoundManager.Instance.PlayMenuMoveTransition();
		// Because of this 0.3-second wait, the unlock check runs only after the move transition
		// has played for that long.
		yield return new WaitForSeconds(0.3f);
        UnlockWorldIfNeeded(() => {
            _eventSystem.enabled = true;
        });
        // The default selection is stored in toSelect; for non-controller schemes it is then
        // cleared, so nothing starts highlighted. Update gives it back whenever a controller is
        // the active scheme and nothing is selected.
        toSelect = _eventSystem.firstSelectedGameObject;
        if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller) {
            _eventSystem.firstSelectedGameObject = null;
        }
	}

	void Update () {
		// Cancel counts only when no joystick names are reported. Action2 on the active input
		// device and the Escape key also go back.
		if ((Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0) || InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape)) {
            BackButtonPressed();
        }
        // Each frame under a controller, toSelect is restored whenever nothing is selected. Under
        // any other scheme, any selection is cleared.
        if (EventSystem.current != null) {
            if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller
            && EventSystem.current.currentSelectedGameObject == null) {
                EventSystem.current.SetSelectedGameObject(toSelect);
            }
            else if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller
            && EventSystem.current.currentSelectedGameObject != null) {
                EventSystem.current.SetSelectedGameObject(null);
            }
        }
	}

    /// <summary>
    /// Unlocks at most one world per call: the lowest index whose unlock hasn't been shown and
    /// whose previous world's last level is finished. It marks the unlock as shown before starting
    /// it, then hands completion to that panel. If no world qualifies, completion runs at once.
    /// </summary>
    void UnlockWorldIfNeeded(System.Action completion) {
        for (int i = 1; i < _worldPanels.Length; ++i) {
            WorldDynamicData dynamicData = _gameDataManager.WorldDynamicDataForCurrenctPlayer(i);
            int numLevels = _gameDataManager.GameStaticData.Worlds[i-1].NumberOfLevels;
            // Worlds[i-1] is the previous world. For example, if i is 2 and world 1 has 8 levels,
            // level index 7 of world 1 is checked.
            LevelDynamicData lastLevelOfPreviousWorldData = _gameDataManager.LevelDynamicDataForCurrentPlayer(i - 1, numLevels - 1);
            if (!dynamicData.UnlockWasShown && lastLevelOfPreviousWorldData.IsFinished) {
                dynamicData.MarkUnlockWasShown();
                _worldPanels[i].Unlock(completion);
                return;
            }
        }
        if (completion != null) {
            completion();
        }
    }

    void GoToMainMenu() {
        // Ignores repeat presses while a scene transition is already running.
        if (GameScenesManager.IsInTransition) {
            return;
        }
        _animator.SetTrigger("MoveDown");
        MenuSoundManager.Instance.PlayMenuMoveTransition();
        GameScenesManager.TransitionToScene("MainMenu", 0.4f);
    }

    void GoToLevelSelectionMenu(int worldNum) {
        _animator.SetTrigger("MoveDown");
        MenuSoundManager.Instance.PlayMenuMoveTransition();
        // Returning to the world played last reopens at the last played level. Any other world
        // starts at level 0.
        if (GameDataManager.Instance.LastPlayedWorldNumForCurrentPlayer == worldNum) {
            LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, worldNum, GameDataManager.Instance.LastPlayedLevelNumForCurrentPlayer, false);
        }
        else {
            LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, worldNum, 0, false);
        }
        GameScenesManager.TransitionToScene("LevelSelection", 0.4f);
    }

    /// <summary>
    /// True only for kHalloweenWorldNum, while both its level kLastHalloweenLevelNum and world 0's
    /// level kLastTuturialLevelNum are unfinished. Finishing either level stops the hint.
    /// </summary>
    bool ShouldShowRecommendPlayingWorld1BeforeHalloween(int worldNum) {
        if (worldNum != kHalloweenWorldNum) {
            return false;
        }
        LevelDynamicData lastLevelOfHalloweenWorldData = GameDataManager.Instance.LevelDynamicDataForCurrentPlayer(kHalloweenWorldNum, kLastHalloweenLevelNum);
        if (lastLevelOfHalloweenWorldData.IsFinished) {
            return false;
        }

        LevelDynamicData lastLevelOfTutorialWorldData = GameDataManager.Instance.LevelDynamicDataForCurrentPlayer(0, kLastTuturialLevelNum);
        if (!lastLevelOfTutorialWorldData.IsFinished) {
            return true;
        }
        return false;
    }
    
    public void WorldButtonPressed(int worldNum) {
		if (!_worldPanels[worldNum].IsLocked) {
            if (ShouldShowRecommendPlayingWorld1BeforeHalloween(worldNum)) {
                // The alert's button is given an action that goes on to level selection for this
                // same world.
                _RecommendPlayingWorld1BeforeHalloweenAlert.AddButtonAction(() => {
                    GoToLevelSelectionMenu(worldNum);
                });
                _RecommendPlayingWorld1BeforeHalloweenAlert.ShowAlert();
            }
            else {
                GoToLevelSelectionMenu(worldNum);
            }
		}
        else if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller) {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void BackButtonPressed() {
        GoToMainMenu();
    }
}
