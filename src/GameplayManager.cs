/*
 * Runs the level that MainGameSetup names. At the start it records the level as the last played,
 * marks the level start time and unlocks the speed-ups the level's finished objectives allow.
 * Escape, Cancel, the controller's Action2 or the pause button pause the game behind the pause
 * menu, whose Continue resumes, Restart reloads the level and Home goes to the level selection.
 * A death plays the death effect and respawns the player at the last checkpoint (or the start) in
 * its colour. Passing the level finish saves the merged result, reports the time to the level's
 * leaderboard and shows LevelComplete after the finish effect. Leaving, dying or quitting before
 * the finish keeps the furthest share of the way from the start to the finish as the progress of
 * an unfinished result. A tutorial trigger shows its tutorial screen, time stopped, until the
 * screen's close button.
 */
using System;
using UnityEngine;
using InControl;

public class GameplayManager : Singleton<GameplayManager>
{
    public enum GameStateEnum
    {
        Undefined = 0,
        Playing,
        Paused,
        Dead,
        Finished,
        OutTransition
    }

    private const string kLevelSelectionSceneName = "LevelSelection";
    private const string kLevelCompleteSceneName = "LevelComplete";
    private const float kLeaveTransitionDuration = 0.4f;

    public event Action<GameStateEnum> GameStateDidChangeEvent;

    #region serialized editor fields
    [SerializeField]
    private PauseMenuManager _pauseMenuManager;

    [SerializeField]
    private DeathEffect _deathEffect;

    [SerializeField]
    private GameObject _deathEffectOverlayCanvasGO;

    [SerializeField]
    private FinishEffect _finishEffect;

    [SerializeField]
    private PlayerColor _playerColor;

    [SerializeField]
    private float _deathEffectDuration = 1f;
    #endregion

    private GameStateEnum _gameState;

    private int _worldNum;
    private int _levelNum;

    private GameDataManager _gameDataManager;
    private TimeManager _timeManager;
    private GameControlsManager _gameControlsManager;
    private CoinManager _coinManager;
    private CrystalManager _crystalManager;
    private CheckpointManager _checkpointManager;
    private TutorialScreenManager _tutorialScreenManager;
    private PlayerController _playerController;
    private GameCameraFollow _gameCameraFollow;

    private Vector3 _startPosition;
    private ChameleonColor _startColor;
    private float _finishX;
    private float _furthestProgress;
    private bool _colorSwitched;
    private string _presentedTutorialScreenID;

    #region Properties
    private GameStateEnum GameState
    {
        get
        {
            return _gameState;
        }
        set
        {
            _gameState = value;
            _gameControlsManager.enabled = value == GameStateEnum.Playing;

            if (GameStateDidChangeEvent != null)
            {
                GameStateDidChangeEvent(value);
            }
        }
    }

    private float Progress
    {
        get
        {
            return Mathf.Clamp01((_playerController.transform.position.x - _startPosition.x) / (_finishX - _startPosition.x));
        }
    }
    #endregion

    #region Init
    private void Start()
    {
        _gameDataManager = PersistentSingleton<GameDataManager>.Instance;
        _timeManager = Singleton<TimeManager>.Instance;
        _gameControlsManager = Singleton<GameControlsManager>.Instance;
        _coinManager = Singleton<CoinManager>.Instance;
        _crystalManager = Singleton<CrystalManager>.Instance;
        _checkpointManager = Singleton<CheckpointManager>.Instance;
        _playerController = Singleton<MainGameParts>.Instance._playerController;
        _gameCameraFollow = Singleton<MainGameParts>.Instance._gameCameraFollow;

        _worldNum = MainGameSetup.Instance.WorldNum;
        _levelNum = MainGameSetup.Instance.LevelNum;

        _gameDataManager.SetLastPlayedLevelForCurrentPlayer(_worldNum, _levelNum);
        _timeManager.MarkLevelStartTime();
        Singleton<SpeedUpPickupManager>.Instance.NumberOfFinishedObjectives = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, _levelNum).NumberOfCompletedObjectives;

        _startPosition = _playerController.transform.position;
        _startColor = _playerColor.CurrentColor;
        _finishX = Singleton<EnvironmentManager>.Instance._levelFinish.transform.position.x;

        _gameControlsManager.SwitchButtonWasPressedEvent += HandleSwitchButtonWasPressedEvent;
        _playerController.PlayerDidHitDeadlyElementEvent += HandlePlayerDidHitDeadlyElementEvent;

        _pauseMenuManager.ContinueButtonPressedEvent += HandleContinueButtonPressedEvent;
        _pauseMenuManager.RestartButtonPressedEvent += HandleRestartButtonPressedEvent;
        _pauseMenuManager.HomeButtonPressedEvent += HandleHomeButtonPressedEvent;

        // Only the tutorial levels have tutorial screens.
        TutorialTriggerManager tutorialTriggerManager = Singleton<TutorialTriggerManager>.Instance;
        if (tutorialTriggerManager != null)
        {
            _tutorialScreenManager = Singleton<TutorialScreenManager>.Instance;
            tutorialTriggerManager.TutorialTriggerWasHitByPlayerEvent += HandleTutorialTriggerWasHitByPlayerEvent;
        }

        GameState = GameStateEnum.Playing;
    }
    #endregion

    #region Internal
    private void Update()
    {
        if (_gameState != GameStateEnum.Playing)
        {
            return;
        }

        if ((Input.GetButtonDown("Cancel") && Input.GetJoystickNames().Length == 0) || InputManager.ActiveDevice.Action2.WasPressed || Input.GetKeyDown(KeyCode.Escape))
        {
            Pause();
            return;
        }

        if (_playerController.transform.position.x >= _finishX)
        {
            Finish();
            return;
        }

        _furthestProgress = Mathf.Max(_furthestProgress, Progress);
    }

    private void OnApplicationQuit()
    {
        if (_gameState == GameStateEnum.Playing || _gameState == GameStateEnum.Paused || _gameState == GameStateEnum.Dead)
        {
            StoreProgress();
        }
    }

    private void Pause()
    {
        GameState = GameStateEnum.Paused;
        _timeManager.Pause = true;

        _pauseMenuManager.ShowMenu(_worldNum, _levelNum, _coinManager.NumberOfPickedCoins, _coinManager.NumberOfCoins,
            _crystalManager.NumberOfPickedCrystals, _crystalManager.NumberOfCrystals);
    }

    private void Resume()
    {
        _timeManager.Pause = false;
        GameState = GameStateEnum.Playing;
    }

    private void LeaveLevel()
    {
        // The game stays paused while the scene changes.
        StoreProgress();
        GameState = GameStateEnum.OutTransition;
    }

    // An unfinished result with the furthest progress, merged into the stored one and saved.
    private void StoreProgress()
    {
        LevelDynamicData oldLevelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, _levelNum);
        LevelDynamicData levelDynamicData = new LevelDynamicData(false, _furthestProgress, false, false, false, 0f);

        _gameDataManager.SetLevelDynamicDataForCurrentPlayer(_worldNum, _levelNum, GameDataManager.MergeLevelDynamicData(oldLevelDynamicData, levelDynamicData));
        _gameDataManager.Save();
    }

    private void Respawn()
    {
        Checkpoint checkpoint = _checkpointManager.LastCheckpoint;

        _playerColor.SetColor(checkpoint != null ? checkpoint._chameleonColor : _startColor);
        _playerController.Teleport(checkpoint != null ? checkpoint.transform.position : _startPosition);
        _gameCameraFollow.ResetCameraPos();
        _deathEffectOverlayCanvasGO.SetActive(false);

        GameState = GameStateEnum.Playing;
    }

    private void Finish()
    {
        GameState = GameStateEnum.Finished;

        float time = _timeManager.LevelElapsedTime;
        LevelStaticData levelStaticData = _gameDataManager.LevelStaticData(_worldNum, _levelNum);
        LevelDynamicData oldLevelDynamicData = _gameDataManager.LevelDynamicDataForCurrentPlayer(_worldNum, _levelNum);

        // Tutorials have no objectives and no leaderboard.
        bool hasObjectives = !levelStaticData.IsTutorial;
        bool coins = hasObjectives && _coinManager.NumberOfPickedCoins == _coinManager.NumberOfCoins;
        bool crystals = hasObjectives && _crystalManager.NumberOfPickedCrystals == _crystalManager.NumberOfCrystals;
        bool noColorSwitch = hasObjectives && oldLevelDynamicData.CanCompleteNoColorSwitchObjective && !_colorSwitched;
        LevelDynamicData levelDynamicData = new LevelDynamicData(true, 1f, coins, crystals, noColorSwitch, time);

        _gameDataManager.SetLevelDynamicDataForCurrentPlayer(_worldNum, _levelNum, GameDataManager.MergeLevelDynamicData(oldLevelDynamicData, levelDynamicData));
        _gameDataManager.Save();

        if (hasObjectives)
        {
            // Leaderboard scores are times in milliseconds.
            PersistentSingleton<LeaderboardsManager>.Instance.ReportScore(levelStaticData.AndroidLeaderboardID, Mathf.RoundToInt(time * 1000f));
        }

        LevelCompleteSetup.Setup(_worldNum, _levelNum, time, _coinManager.NumberOfPickedCoins, _coinManager.NumberOfCoins,
            _crystalManager.NumberOfPickedCrystals, _crystalManager.NumberOfCrystals, oldLevelDynamicData);

        _finishEffect.Present(() =>
        {
            GameState = GameStateEnum.OutTransition;
            GameScenesManager.LoadScene(kLevelCompleteSceneName);
        });
    }
    #endregion

    #region Event handlers
    public void PauseButtonPressed()
    {
        if (_gameState == GameStateEnum.Playing)
        {
            Pause();
        }
    }

    private void HandleSwitchButtonWasPressedEvent()
    {
        _colorSwitched = true;
    }

    private void HandlePlayerDidHitDeadlyElementEvent(PlayerController playerController)
    {
        // The body can still fall or hit something after the finish.
        if (_gameState != GameStateEnum.Playing)
        {
            return;
        }

        GameState = GameStateEnum.Dead;
        StoreProgress();

        _deathEffect.Present(_deathEffectDuration, true, Respawn);
    }

    // The menu's buttons stay pressable while the scene changes after Restart or Home.
    private void HandleContinueButtonPressedEvent()
    {
        if (_gameState != GameStateEnum.Paused)
        {
            return;
        }

        _pauseMenuManager.HideMenu();
        Resume();
    }

    private void HandleRestartButtonPressedEvent()
    {
        if (_gameState != GameStateEnum.Paused)
        {
            return;
        }

        LeaveLevel();
        PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(_worldNum, _levelNum, kLeaveTransitionDuration);
    }

    private void HandleHomeButtonPressedEvent()
    {
        if (_gameState != GameStateEnum.Paused)
        {
            return;
        }

        LeaveLevel();
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.FadeFromBlack, _worldNum, _levelNum, false);
        GameScenesManager.TransitionToScene(kLevelSelectionSceneName, kLeaveTransitionDuration);
    }

    private void HandleTutorialTriggerWasHitByPlayerEvent(TutorialTrigger tutorialTrigger)
    {
        if (_gameState != GameStateEnum.Playing)
        {
            return;
        }

        GameState = GameStateEnum.Paused;
        _timeManager.Pause = true;

        _presentedTutorialScreenID = tutorialTrigger._ID;
        _tutorialScreenManager.PresentTutorialScreenWithID(_presentedTutorialScreenID, HandleTutorialScreenCloseButtonPressed);
    }

    private void HandleTutorialScreenCloseButtonPressed()
    {
        // The screen manager calls this on every press of the close button.
        if (_presentedTutorialScreenID == null)
        {
            return;
        }

        _tutorialScreenManager.HideTutorialScreenWithID(_presentedTutorialScreenID);
        _presentedTutorialScreenID = null;

        Resume();
    }
    #endregion
}
