/*
 * Builds the horizontally scrolling level-selection screen for one world and animates the
 * difference between what the player was last shown (the "presented" data) and the player's
 * current saved data. Start reads the world from LevelSelectionSetup, sizes the scroll container,
 * creates one panel per level, jumps to the requested level and plays an intro animation. It then
 * runs a callback chain: ShowContentUpdateAnimation finds the first level whose presented data
 * differs, ShowAndUpdateLevelDataChange steps that panel through its changes while copying them
 * into the presented data, and ShowUnlock reveals panels that became unlocked. The event system
 * stays disabled until that chain completes. Input arrives through public button methods, the
 * IMoveHandler/ISubmitHandler callbacks and polling in Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NorbeDor;
using RenvaNia;
using InControl;


public class LevelSelectionManager : MonoBehaviour, ISubmitHandler, IMoveHandler {
	/// <summary>
	/// Horizontal step between panel slots; the container width, the panel offsets and every
	/// page-to-scroll-position conversion use it, so one page equals one level.
	/// </summary>
	[SerializeField]
	private float _panelWidth = 400;
	/// <summary>
	/// Drawn width of each panel. The excess over _panelWidth is split across both sides, so
	/// neighbouring panels overlap; with 460 and 400, each side reaches 30 units into its
	/// neighbour's slot.
	/// </summary>
	[SerializeField]
	private float _panelContentWidth = 460;

	[SerializeField]
	private RectTransform _container;
	[SerializeField]
	private GameObject _levelPanelPrefab;
	[SerializeField]
	private Animator _animator;
	[SerializeField]
	private GameObject _eventSystem;

	[SerializeField]
	private ScrollController _scrollController;
	[SerializeField]
	private ScrollPagination _scrollPagination;
	[SerializeField]
	private ChameleonCountController _chameleonCountController;
	[SerializeField]
	private SimpleAlertController _chameleonsCountAlert;
	[SerializeField]
	private SimpleAlertController _needChameleonsToUnlockAlert;
	[SerializeField]
	private SimpleAlertController _simpleUnlockAlert;

	private GameDataManager _gameDataManager;
	/// <summary>
	/// Indexed by level number within the world, which is also the scroll page number used by
	/// _scrollPagination.
	/// </summary>
	private LevelPanel[] _levelPanels;
	private int _worldNum;
	private int _numberOfLevels;
	/// <summary>
	/// Receives focus when the player moves left from the first page.
	/// </summary>
	public GameObject backButton;

	private void Awake() {
		Application.targetFrameRate = 60;

		_gameDataManager = GameDataManager.Instance;

		// Unsubscribed in OnDestroy so the singleton does not call back into a destroyed screen.
		GameCenterManager.Instance.LocalPlayerDidAuthenticateEvent += HandleLocalPlayerDidAuthenticate;
		GameCenterManager.Instance.LocalPlayerDidUnauthenticateEvent += HandleLocalPlayerDidUnauthenticate;
	}

	private IEnumerator Start() {
		// Input stays off until the completion callback of ShowContentUpdateAnimation turns it
		// back on.
		_eventSystem.SetActive(false);
		// WaitForSeconds uses scaled time, so the waits below would never finish if the previous
		// scene had left the time scale at 0.
		Time.timeScale = 1f;

		_worldNum = LevelSelectionSetup.Instance.WorldNum;
		_numberOfLevels = _gameDataManager.GameStaticData.Worlds[_worldNum].NumberOfLevels;

		// Pads the content by half a viewport on each side so the first and last panels can be
		// centred; with 5 levels, panel width 400 and viewport 1000, the width is 5*400 + 1000 -
		// 400 = 2600.
		float scrollingContentWidth = _numberOfLevels * _panelWidth + _scrollController.Width - _panelWidth;
		_container.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scrollingContentWidth); 

		_scrollPagination.Setup(_numberOfLevels, _panelWidth);

		_levelPanels = CreatePanels(_numberOfLevels);
		SetUpPanels(_levelPanels);

		_scrollPagination.CurrentPageDidChangeEvent += HandleCurrentPageDidChangeEvent;

		// Uses the presented objective count, so the counter only rises as each objective pop
		// animation plays.
		_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
		_chameleonCountController.ButtonPressedEvent += () => { _chameleonsCountAlert.ShowAlert(); };

		// Jumps without animation to the level chosen in LevelSelectionSetup.
		float posX = _scrollController.NormalizedHorizontalPosForPage(LevelSelectionSetup.Instance.LevelNum, _panelWidth);
		_scrollController.SetNormalizedPosition(new Vector2(posX, 0));

		switch (LevelSelectionSetup.Instance.IntroAnimation) {
		case LevelSelectionSetup.IntroAnimationType.MoveUp:
			_animator.SetTrigger("MoveUp");
			// Evaluates the animator once so the triggered state is already applied on the first
			// rendered frame.
			_animator.Update(0.01f);
		
			MenuSoundManager.Instance.PlayMenuMoveTransition();
			yield return new WaitForSeconds(0.3f);
			break;
		case LevelSelectionSetup.IntroAnimationType.FadeFromBlack:
			_animator.SetTrigger("FadeFromBlack");
			_animator.Update(0.01f);

			yield return new WaitForSeconds(0.3f);
			break;
		default:
			break;
		}

		// Read before the update chain, because that chain overwrites presented data with current
		// data and this value would be lost.
		int lastLevelInWorldNum = _gameDataManager.WorldStaticData(_worldNum).NumberOfLevels - 1;
		bool lastLevelWasPresentedAsFinished = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, lastLevelInWorldNum).IsFinished;

		ShowContentUpdateAnimation(() => {
			_eventSystem.SetActive(true);
			RefreshGameCenterDataOnAllPanels(true);

			int numberOfWorlds = _gameDataManager.NumberOfWorlds;
			// If the world's last level has just become finished and another world exists, the
			// screen leaves for world selection once all animations have played.
			if (_worldNum < numberOfWorlds - 1 && !lastLevelWasPresentedAsFinished && _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, lastLevelInWorldNum).IsFinished) {
				GoToLevelSelectionMenu();
			}
		});

		GooglePlayManager.Instance.EnsureAuthentication();
		// Stores the scene's first selected object so Update can restore controller focus; for
		// other schemes it is cleared so nothing starts highlighted.
		toSelect = _eventSystem.GetComponent<EventSystem>().firstSelectedGameObject;
		if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller) {
			_eventSystem.GetComponent<EventSystem>().firstSelectedGameObject = null;
		}
	}

	private void OnDestroy() {
		if (GameCenterManager.IsSingletonAvailable) {
			GameCenterManager.Instance.LocalPlayerDidAuthenticateEvent -= HandleLocalPlayerDidAuthenticate;
			GameCenterManager.Instance.LocalPlayerDidUnauthenticateEvent -= HandleLocalPlayerDidUnauthenticate;
		}
	}

	/// <summary>
	/// The page is captured now; the refresh only happens if the player is still on it 0.7 seconds
	/// later.
	/// </summary>
	private void HandleLocalPlayerDidAuthenticate() {
		// Reload leaderboard only if the page does not change quickly (user did not scrolled)
		StartCoroutine(LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(_scrollPagination.CurrentPage));
	}

	private void HandleLocalPlayerDidUnauthenticate() {
	}

	/// <summary>
	/// Creates and positions one panel per level inside _container. With viewport 1000, panel width
	/// 400 and content width 460, offsetMinX is 300 and the spacing is 60, so panel 0 gets
	/// offsetMin.x 270 and offsetMax.x 730, and panel 1 gets 670 and 1130.
	/// </summary>
	private LevelPanel[] CreatePanels(int numberOfPanels) {
		LevelPanel[] panels = new LevelPanel[numberOfPanels];

		float offsetMinX = (_scrollController.Width - _panelWidth) * 0.5f;
		float totalSpacing = _panelContentWidth - _panelWidth;

		for (int i = 0; i <= numberOfPanels; i++) {
			if (i < numberOfPanels) {
				GameObject panelGO = Instantiate(_levelPanelPrefab);
				RectTransform panelRT = panelGO.GetComponent<RectTransform>();
				// Passing false keeps the prefab's local layout values instead of preserving its
				// world position.
				panelRT.SetParent(_container, false);
				panelRT.SetAsLastSibling();

				panelRT.offsetMin = new Vector2(offsetMinX + i * _panelWidth - totalSpacing * 0.5f, 0);
				panelRT.offsetMax = new Vector2(offsetMinX + (i + 1) * _panelWidth + totalSpacing * 0.5f, 0);

				panels[i] = panelGO.GetComponent<LevelPanel>();
			}
			
		}

		return panels;
	}

	/// <summary>
	/// Only finished, non-tutorial levels load leaderboard data. Start passes true to read the
	/// cache only, and the page-settle coroutine passes false.
	/// </summary>
	private void RefreshGameCenterDataOnPanel(int pageNum, bool onlyFromCache) {
		var panel = _levelPanels[pageNum];

		var levelStaticData = _gameDataManager.LevelStaticData(_worldNum, pageNum);
		var levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, pageNum);
		if (levelDynamicData.IsFinished && !levelStaticData.IsTutorial) {
			panel.LoadLeaderboardData(levelStaticData.AndroidLeaderboardID, onlyFromCache);
		}
	}

	private void RefreshGameCenterDataOnAllPanels(bool onlyFromCache) {
		for (int i = 0; i < _levelPanels.Length; i++) {
			RefreshGameCenterDataOnPanel(i, onlyFromCache);
		}
	}

	/// <summary>
	/// Panels start from presented data so the update chain can then animate them towards the
	/// current data. Time and medal come from the current data, while progress, objectives and
	/// state come from the presented data.
	/// </summary>
	private void SetUpPanels(LevelPanel[] levelPanels) {
		for (int i = 0; i < levelPanels.Length; i++) {
			LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelDynamicData presentedLevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelStaticData levelStaticData = _gameDataManager.LevelStaticData(_worldNum, i);
			LevelPanel panel = levelPanels[i];

			string levelName = LocalizationManager.LocalizedString("LevelName" + levelStaticData.LevelID);
			bool isTutorial = levelStaticData.IsTutorial;
			int chameleonsToUnlock = levelStaticData.ChameleonsToUnlock;

			float progress = presentedLevelDynamicData.Progress;
			float time = levelDynamicData.Time;

			bool coinObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins);
			bool crystalObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
			bool switchObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);

			Medal.MedalTypeEnum medalType = levelStaticData.MedalTypeForTime(time);

			LevelPanel.LevelStateEnum state = LevelStateForData(true, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, i);
			panel.SetInitialState(levelName, _worldNum, i, isTutorial, state, progress, time,
				coinObjective, crystalObjective, switchObjective, medalType, chameleonsToUnlock);

			// The for loop variable is shared by every iteration's lambda, so each handler needs
			// its own copy of the index.
			int capturedLevelNum = i;
			panel.MainButtonPressedEvent += () => {
				LevelButtonPressed(capturedLevelNum);
			};

			panel.LeaderboardButtonPressedEvent += (string leaderboardID) => {
				GameCenterManager.Instance.PresentLeaderboardViewController(leaderboardID);
			};
		}
	}

	/// <summary>
	/// Only the lowest-indexed level whose presented and current data differ is animated. For
	/// example, if levels 2 and 4 differ, the view jumps to page 2, plays level 2's changes and
	/// then searches for unlocks starting at level 2.
	/// </summary>
	private void ShowContentUpdateAnimation(Action completion) {
		int changedLevelNum = -1;
		for (int i = 0; i < _numberOfLevels; i++) {
			LevelDynamicData presentedLevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, i);
			LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, i);
			if (!levelDynamicData.Equals(presentedLevelDynamicData)) {
				changedLevelNum = i;
				break;
			}
		}

		// Nothing changed, so the completion runs at once.
		if (-1 == changedLevelNum) {
			if (null != completion) {
				completion();
			}
		} else {
			float posX = _scrollController.NormalizedHorizontalPosForPage(changedLevelNum, _panelWidth);
			_scrollController.SetNormalizedPosition(new Vector2(posX, 0));

			ShowAndUpdateLevelDataChange(changedLevelNum, () => {
				ShowUnlock(changedLevelNum, () => {
					if (null != completion) {
						completion();

					}
				});
			});
		}
	}

	/// <summary>
	/// Recursive state machine. Each animating branch first writes a partial update into the
	/// presented data, plays one animation and then calls itself again, so states are recomputed
	/// from the new presented data. The chain ends in a branch that copies the full current data
	/// and calls completion. Example: a level that goes from unfinished to finished with the coins
	/// objective newly met plays the finish animation on the first call, pops objective 0 on the
	/// second call and completes on the third.
	/// </summary>
	private void ShowAndUpdateLevelDataChange(int levelNum, Action completion) {
		LevelPanel levelPanel = _levelPanels[levelNum];
		LevelDynamicData presentedLevelDynamicData = _gameDataManager.PresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum);
		LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, levelNum);
		LevelStaticData levelStaticData = _gameDataManager.LevelStaticData(_worldNum, levelNum);

		LevelPanel.LevelStateEnum presentedNewState = LevelStateForData(true, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);
		LevelPanel.LevelStateEnum newState = LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);

		// Decide which update animation to show
		if (presentedNewState == LevelPanel.LevelStateEnum.Locked && newState == LevelPanel.LevelStateEnum.Locked) {
			// Do nothing
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
			if (null != completion) {
				completion();
			}
		} else if (presentedNewState == LevelPanel.LevelStateEnum.Locked && newState == LevelPanel.LevelStateEnum.Unfinished) {
			// Do nothing
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
			if (null != completion) {
				completion();
			}
		} else if (presentedNewState == LevelPanel.LevelStateEnum.Unfinished && newState == LevelPanel.LevelStateEnum.Unfinished) {
			// After the presented progress is updated, the recursive call finds the progress equal
			// and ends in the branch below.
			if (presentedLevelDynamicData.Progress != levelDynamicData.Progress) {
				// Play progress change animation
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum,
					LevelDynamicData.LevelDynamicDataWithProgressAndFinished(presentedLevelDynamicData, levelDynamicData.Progress, levelDynamicData.IsFinished));
				levelPanel.AnimateProgressChange(levelDynamicData.Progress, () => {
					ShowAndUpdateLevelDataChange(levelNum, completion);
				});
			} else {
				// Do nothing
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
				if (null != completion) {
					completion();
				}
			}
		} else if (presentedNewState == LevelPanel.LevelStateEnum.Unfinished && newState == LevelPanel.LevelStateEnum.Finished) {
			if (levelStaticData.IsTutorial) {
				// Play finish tutorial animation
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, LevelDynamicData.LevelDynamicDataWithProgressAndFinished(presentedLevelDynamicData, levelDynamicData.Progress, levelDynamicData.IsFinished));
				// A tutorial fills its progress to 1 and plays the tutorial finish animation; no
				// time, medal or objectives are shown.
				levelPanel.AnimateProgressChange(1, () => {
					levelPanel.AnimateFinishTutorial(() => {
						ShowAndUpdateLevelDataChange(levelNum, completion);
					});
				});
			} else {
				// Play finish level animation
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, LevelDynamicData.LevelDynamicDataWithProgressAndFinished(presentedLevelDynamicData, levelDynamicData.Progress, levelDynamicData.IsFinished));
				levelPanel.AnimateProgressChange(1, () => {
					// Objectives are read from the presented data captured before the update, so
					// newly met objectives are not shown here but popped one at a time by later
					// Finished-to-Finished calls.
					float time = levelDynamicData.Time;
					bool coinObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins);
					bool crystalObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
					bool switchObjective = presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);
					Medal.MedalTypeEnum medalType = levelStaticData.MedalTypeForTime(time);

					levelPanel.AnimateFinishLevel(time, coinObjective, crystalObjective, switchObjective, medalType, () => {
						ShowAndUpdateLevelDataChange(levelNum, completion);
					});
				});
			}
		} else if (presentedNewState == LevelPanel.LevelStateEnum.Finished && newState == LevelPanel.LevelStateEnum.Finished) {
			// Play objectives change
			if (!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins)) {
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum,
					LevelDynamicData.LevelDynamicDataWithCoinsObjective(presentedLevelDynamicData, true));
				// Each objective is written to the presented data before the count is read, so the
				// counter grows by one objective per pop.
				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();
				levelPanel.PopObjective0(() => {
					ShowAndUpdateLevelDataChange(levelNum, completion);
				});
			} else if (!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals)) {
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum,
					LevelDynamicData.LevelDynamicDataWithCrystalsObjective(presentedLevelDynamicData, true));
				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();
				levelPanel.PopObjective1(() => {
					ShowAndUpdateLevelDataChange(levelNum, completion);
				});
			} else if (!presentedLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch)) {
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum,
					LevelDynamicData.LevelDynamicDataWithNoColorSwitchObjective(presentedLevelDynamicData, true));
				_chameleonCountController.Count = _gameDataManager.GameDynamicData.CurrentPlayerData.NumberOfPresentedCompletedObjectives;
				_chameleonCountController.ShowCountChange();
				levelPanel.PopObjective2(() => {
					ShowAndUpdateLevelDataChange(levelNum, completion);
				});
			} else {
				// Nothing left to animate
				_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
				if (null != completion) {
					completion();
				}
			}
		} else {
			// Do nothing
			_gameDataManager.SetPresentedLevelDynamicDataForCurrentPlayer(_worldNum, levelNum, levelDynamicData);
			if (null != completion) {
				completion();
			}
		}
	}

	/// <summary>
	/// Scans levels from startSearchLevelNum upward for a panel still showing Locked whose current
	/// state is Unfinished. For each one it scrolls there over 0.4 seconds, plays the unlock
	/// animation and continues from the next level, then calls completion when none are left.
	/// </summary>
	private void ShowUnlock(int startSearchLevelNum, Action completion) {
		// Reached when the previous unlock was on the last level.
		if (startSearchLevelNum >= _levelPanels.Length) {
			if (null != completion) {
				completion();
			}

			return;
		}

		for (int levelNum = startSearchLevelNum; levelNum < _levelPanels.Length; levelNum++) {
			LevelPanel.LevelStateEnum levelState = LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);

			if (_levelPanels[levelNum].LevelState == LevelPanel.LevelStateEnum.Locked && levelState == LevelPanel.LevelStateEnum.Unfinished) {
				float posX = _scrollController.NormalizedHorizontalPosForPage(levelNum, _panelWidth);

				LevelDynamicData levelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, levelNum);

				// A separate copy of the loop index for the callbacks, which run after the loop
				// has returned.
				int unlockedLevelNum = levelNum;
				_scrollController.ScrollToNormalizedPosition(new Vector2(posX, 0), 0.4f, () => {
					_levelPanels[unlockedLevelNum].AnimateUnlock(levelDynamicData.Progress, () => {
						ShowUnlock(unlockedLevelNum + 1, completion);
					});
				});

				return;
			}
		}

		if (null != completion) {
			completion();
		}
	}

	/// <summary>
	/// Derives a panel state from either the presented or the current data. A finished level is
	/// Finished. Otherwise it is Unfinished when its index is at most the number of finished levels
	/// in the world and the player's completed objectives cover ChameleonsToUnlock; all other
	/// levels are Locked. Example: with 2 finished levels, level 2 can be Unfinished but level 3 is
	/// Locked, and a level needing 5 chameleons stays Locked with 4 objectives.
	/// </summary>
	private LevelPanel.LevelStateEnum LevelStateForData(bool presented, PlayerDynamicData playerDynamicData, int worldNum, int levelNum) {
		LevelStaticData levelStaticData = _gameDataManager.LevelStaticData(worldNum, levelNum);

		LevelDynamicData levelDynamicData;
		if (presented) {
			levelDynamicData = playerDynamicData.WorldData(worldNum).PresentedLevelData(levelNum);
		} else {
			levelDynamicData = playerDynamicData.WorldData(worldNum).LevelData(levelNum);
		}

		int playerFinishedLevelsInWorld;
		if (presented) {
			playerFinishedLevelsInWorld = playerDynamicData.WorldData(worldNum).NumberOfPresentedFinishedLevels;
		} else {
			playerFinishedLevelsInWorld = playerDynamicData.WorldData(worldNum).NumberOfFinishedLevels;
		}

		int completedObjectives;
		if (presented) {
			completedObjectives = playerDynamicData.NumberOfPresentedCompletedObjectives;
		} else {
			completedObjectives = playerDynamicData.NumberOfCompletedObjectives;
		}

		LevelPanel.LevelStateEnum state = LevelPanel.LevelStateEnum.Locked;
		if (levelDynamicData.IsFinished) {
			state = LevelPanel.LevelStateEnum.Finished;
		} else if (levelNum <= playerFinishedLevelsInWorld && levelStaticData.ChameleonsToUnlock <= completedObjectives) {
			state = LevelPanel.LevelStateEnum.Unfinished;
		}
		return state;
	}

	/// <summary>
	/// Delays leaderboard loading so that quick scrolling through several pages does not start a
	/// request for each page.
	/// </summary>
	private IEnumerator LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(int pageNum) {
		yield return new WaitForSeconds(0.7f);

		if (pageNum == _scrollPagination.CurrentPage) {
			RefreshGameCenterDataOnPanel(pageNum, false);
		}
	}

	/// <summary>
	/// Fades the music and screen out, blocks input and hands the world and level to the loader,
	/// which waits at least 0.4 seconds.
	/// </summary>
	private void StartMainGameScene(int levelNum) {
		MusicManager.Instance.FadeToNothing();

		_eventSystem.SetActive(false);

		_animator.SetTrigger("FadeOut");

		MainGameSceneLoader.Instance.LoadMainGameScene(_worldNum, levelNum, 0.4f);
	}

	/// <summary>
	/// Moves to the world-selection scene. It returns early while a transition is running, so the
	/// automatic move from Start and a back press cannot both start one.
	/// </summary>
	private void GoToLevelSelectionMenu() {
		if (GameScenesManager.IsInTransition) {
			return;
		}

		_eventSystem.SetActive(false);

		_animator.SetTrigger("MoveDown");
		MenuSoundManager.Instance.PlayMenuMoveTransition();

		GameScenesManager.TransitionToScene("WorldSelection", 0.4f);
	}

	/// <summary>
	/// Same guarded transition as GoToLevelSelectionMenu, but to the main menu.
	/// </summary>
	private void GoToMainMenu() {
		if (GameScenesManager.IsInTransition) {
			return;
		}

		_eventSystem.SetActive(false);

		_animator.SetTrigger("MoveDown");
		MenuSoundManager.Instance.PlayMenuMoveTransition();

		GameScenesManager.TransitionToScene("MainMenu", 0.4f);
	}

	private void HandleCurrentPageDidChangeEvent(int pageNum) {
		StartCoroutine(LoadLeaderboardDataForPanelIfPageDoNotChangeForAWhile(pageNum));
	}
	/// <summary>
	/// First selected object stored by Start; Update reselects it whenever a controller is in use
	/// and nothing is selected.
	/// </summary>
	GameObject toSelect;
	#region ISubmitHandler implementation
	/// <summary>
	/// Left on page 0 moves focus to the back button, and left or right on other pages changes
	/// page. Down selects the current panel's child button named "LeaderboardButton". Up returns to
	/// the event system's first selected object.
	/// </summary>
	public void OnMove (AxisEventData eventData)
	{
		if (eventData.moveDir == MoveDirection.Left && _scrollPagination.CurrentPage == 0) {
			EventSystem.current.SetSelectedGameObject (backButton);
		} else if (eventData.moveDir == MoveDirection.Left) {
			_scrollPagination.ScrollToPreviousPage ();
		} else if (eventData.moveDir == MoveDirection.Right) {
			_scrollPagination.ScrollToNextPage ();
		} else if (eventData.moveDir == MoveDirection.Down) {
			var buttons = _levelPanels [_scrollPagination.CurrentPage].GetComponentsInChildren<Button> ();
			for (int i = 0; i < buttons.Length; i++) {
				if (buttons [i].gameObject.transform.name == ("LeaderboardButton")) {
					EventSystem.current.SetSelectedGameObject (buttons [i].gameObject);
				}
			}
		}
		else if (eventData.moveDir == MoveDirection.Up) {
			EventSystem.current.SetSelectedGameObject (EventSystem.current.firstSelectedGameObject);
		}
	}

	/// <summary>
	/// The current page is the level index, so submitting acts like pressing that panel's main
	/// button.
	/// </summary>
	public void OnSubmit (BaseEventData eventData)
	{
		MenuSoundManager.Instance.PlayButtonClick ();
		LevelButtonPressed (_scrollPagination.CurrentPage);
	}
	#endregion

	/// <summary>
	/// Levels that are not locked start directly. A locked level shows the chameleon alert whenever
	/// it has a chameleon requirement, even if the previous level is still unfinished; otherwise it
	/// shows the simple alert.
	/// </summary>
	private void LevelButtonPressed(int levelNum) {
		var levelStaticData = _gameDataManager.LevelStaticData(_worldNum, levelNum);
		LevelPanel.LevelStateEnum state = LevelStateForData(false, _gameDataManager.GameDynamicData.CurrentPlayerData, _worldNum, levelNum);

		if (state != LevelPanel.LevelStateEnum.Locked) {
			StartMainGameScene(levelNum);
		} else {
			if (levelStaticData.ChameleonsToUnlock > 0) {
				_needChameleonsToUnlockAlert.ShowAlert();
			} else {
				_simpleUnlockAlert.ShowAlert();
			}
		}
	}
	// Here for button access
	public void BackButtonPressed() {
		// Closes the first open alert in this order; the screen is left only when no alert is
		// open.
		if (_chameleonsCountAlert.gameObject.activeInHierarchy) {
			_chameleonsCountAlert.HideAlert();
		} else if (_needChameleonsToUnlockAlert.gameObject.activeInHierarchy) {
			_needChameleonsToUnlockAlert.HideAlert();
		} else if (_simpleUnlockAlert.gameObject.activeInHierarchy) {
			_simpleUnlockAlert.HideAlert();
		} else {
			GoToLevelSelectionMenu();
		}
	}

	// Here for controller access
	void Update () {
		// Because && binds tighter than ||, "Cancel" counts only when no joystick is connected,
		// while the InControl Action2 button and Escape always count.
		if (Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0 || (InputManager.ActiveDevice.Action2.WasPressed) || Input.GetKeyDown(KeyCode.Escape)) {
			BackButtonPressed ();
		}

		if (EventSystem.current != null) {
			// With a controller, focus is put back on toSelect whenever it is lost. With other
			// schemes, any selection is cleared so no button stays highlighted.
			if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject == null) {
				if (toSelect != null) {
					EventSystem.current.firstSelectedGameObject = toSelect;
				}
				EventSystem.current.SetSelectedGameObject (toSelect);
			} else if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller && EventSystem.current.currentSelectedGameObject != null) {
				EventSystem.current.SetSelectedGameObject (null);
			}
		}
	}

	public void LeftButtonPressed() {
		_scrollPagination.ScrollToPreviousPage();
	}

	public void RightButtonPressed() {
		_scrollPagination.ScrollToNextPage();
	}

	public void GameCenterButtonPressed() {
		GameCenterManager.Instance.PresentGameCenterViewController();
	}
}
