/*
 * Runs the level-complete screen. Start reads the finished run from LevelCompleteSetup's static
 * values, reports achievements, and starts one of two coroutines: a short reveal for tutorials, or
 * a staged reveal of times, medals, objectives, record fireworks and leaderboard for normal
 * levels. The staged reveal compares the level data saved before the run with the current player's
 * stored data to decide which objectives are newly earned and whether the time is a new best.
 * Update keeps the event system's selection in step with the input scheme: a controller always has
 * a selection, and other schemes have none. The button callbacks stop the long sounds and hand off
 * to a scene transition.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class LevelCompleteController : MonoBehaviour
{
    /// <summary>
    /// Slot of the no-color-switch objective in the three-entry objective arrays and in
    /// _levelCompleteCircles, which all use the order coins, crystals, no color switch.
    /// </summary>
    private const int kNoColorSwitchObjectiveIdx = 2;

    [SerializeField] private Animator _animator = null;

    [SerializeField] private ReplayThumbnailImage _replayThumbnailImage = null;

    [SerializeField] private Text _timeText = null;
    [SerializeField] private Text _differenceText = null;
    [SerializeField] private Text _levelNameText = null;
    [SerializeField] private Text _levelNumText = null;

    /// <summary>
    /// One circle per objective, in the same order as the objective arrays, so at least three
    /// entries are needed.
    /// </summary>
    [SerializeField] private LevelCompleteCircle[] _levelCompleteCircles = null;

    [SerializeField] private GameObject _fireworksPS = null;

    [SerializeField] private Medal _medal = null;

    [SerializeField] private Text _yourBestTimeText = null;
    [SerializeField] private Medal _yourBestTimeMedal = null;

    [SerializeField] private GameObject _nextMedalGO = null;
    [SerializeField] private Text _nextMedalTimeText = null;
    [SerializeField] private Medal _nextMedalMedal = null;

    [SerializeField] private LevelCompleteLeaderboard _levelCompleteLeaderboard = null;

    [SerializeField] private SingleLongSoundPlayer _fireworksSoundPlayer = null;
    [SerializeField] private SingleLongSoundPlayer _finishedJingleSoundPlayer = null;

    /// <summary>
    /// Delays in seconds between reveal steps, each passed to WaitForSeconds in the two reveal
    /// coroutines.
    /// </summary>
    [SerializeField] private float _tutorialRevealDelay = 1.1f;
    [SerializeField] private float _objectivesRevealDelay = 1.1f;
    [SerializeField] private float _mainRevealDelay = 0.5f;
    [SerializeField] private float _objectivesRevealInterval = 0.5f;
    [SerializeField] private float _objectiveUnlockInterval = 1.0f;
    [SerializeField] private float _leaderboardLoadDelay = 2.0f;
    
    private MenuSoundManager _menuSoundManager;

    /// <summary>
    /// Raised once in the normal reveal, just before the buttons are shown, and not at all for
    /// tutorials.
    /// </summary>
    public event Action LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent;

    private void Start()
    {
        _menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;

        _fireworksPS.SetActive(false);

        int worldNum = LevelCompleteSetup.WorldNum;
        int levelNum = LevelCompleteSetup.LevelNum;
        LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);

        AchievementsManager.CheckAndReportNewAchievements(PersistentSingleton<GameDataManager>.Instance.GameDynamicData.CurrentPlayerData, PersistentSingleton<GameDataManager>.Instance.GameStaticData);
        PersistentSingleton<GooglePlayManager>.Instance.EnsureAuthentication();

        // Tutorials get only the simple reveal, with no times, medals, objectives or leaderboard.
        if (levelStaticData.IsTutorial)
        {
            StartCoroutine(ShowTutorialFinished());
        }
        else
        {
            StartCoroutine(ShowLevelFinished());
        }

        // Disable EventSystem for mouse input and keep track of it
        toSelect = EventSystem.current.firstSelectedGameObject;
        // With mouse or touch, the first selected object is cleared so no button starts
        // highlighted; toSelect keeps it so Update can restore it if a controller takes over.
        if(InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller)
        {
            EventSystem.current.firstSelectedGameObject = null;
        }
    }

	// Make sure controller is selecting something
    void Update()
    {
        // When a controller is in use and has lost its selection, the remembered object is
        // selected again and made the first selected object too, unless it is null.
        if (InputModuleSelector.scheme == InputModuleSelector.ControlScheme.Controller && 
            EventSystem.current.currentSelectedGameObject == null)
        {
            if (toSelect != null)
            {
                EventSystem.current.firstSelectedGameObject = toSelect;
            }
            EventSystem.current.SetSelectedGameObject(toSelect);
        }
        // For any other scheme, a selection is cleared on the frame it appears, so buttons show no
        // selection highlight.
        if (InputModuleSelector.scheme != InputModuleSelector.ControlScheme.Controller &&
            EventSystem.current.currentSelectedGameObject != null)
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private IEnumerator ShowTutorialFinished ()
    {
        int worldNum = LevelCompleteSetup.WorldNum;
        int levelNum = LevelCompleteSetup.LevelNum;

        LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
        LevelDynamicData oldLevelDynamicData = LevelCompleteSetup.OldLevelDynamicData;

        _animator.SetTrigger("StartSimple");
        // Stepping the animator by 0.01 s right after the trigger lets the start state take effect
        // now, before the first yield.
        _animator.Update(0.01f);

        _levelNameText.text = RenvaNia.LocalizationManager.LocalizedString("LevelName" + levelStaticData.LevelID);
        _levelNumText.text = string.Format("{0} - {1}", IntToRoman.Roman(worldNum + 1), levelNum + 1);

        yield return new WaitForSeconds(_tutorialRevealDelay);

        // Fireworks play only if the tutorial was not fully completed before this run, meaning its
        // old progress is under 1.
        if (oldLevelDynamicData.Progress < 1f)
        {
            _fireworksPS.SetActive(true);
            _fireworksSoundPlayer.PlaySound();
        } 
        
        _animator.SetTrigger("ShowButtons");
    }

    private IEnumerator ShowLevelFinished ()
    {
        int worldNum = LevelCompleteSetup.WorldNum;
        int levelNum = LevelCompleteSetup.LevelNum;
        float time = LevelCompleteSetup.Time;
        int totalCoins = LevelCompleteSetup.TotalCoins;
        int totalCrystals = LevelCompleteSetup.TotalCrystals;
        int pickedCoinsCount = LevelCompleteSetup.PickedCoinsCount;
        int pickedCrystalsCount = LevelCompleteSetup.PickedCrystalsCount;

        LevelStaticData levelStaticData = PersistentSingleton<GameDataManager>.Instance.LevelStaticData(worldNum, levelNum);
        LevelDynamicData levelDynamicData = PersistentSingleton<GameDataManager>.Instance.LevelDynamicDataForCurrentPlayer(worldNum, levelNum);
        LevelDynamicData oldLevelDynamicData = LevelCompleteSetup.OldLevelDynamicData;

        // A new record needs a faster time than the old best, or a first finish, and tutorials
        // never count; an old best of 42.5 s and this run's 41.9 s gives true.
        bool newRecord = ((oldLevelDynamicData.Time > time) || (!oldLevelDynamicData.IsFinished)) && (!levelStaticData.IsTutorial);

        // Flurry
        Dictionary<string, string> flurryParams = new Dictionary<string, string>();
        flurryParams.Add("LEVEL_NUMBER", levelNum.ToString());
        FlurryAnalytics.logEvent("LEVEL_FINISHED", flurryParams, false);

        _animator.SetTrigger("StartNormal");
        // Same immediate animator step as in the tutorial reveal, so the trigger applies before
        // the text and circles are set up.
        _animator.Update(0.01f);

        // Objectives already held before this run; their circles show the chameleon at once
        // instead of progress text.
        bool[] oldObjectives = new bool[]{
            oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins),
            oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals),
            oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) };
        // Objectives earned in this run, meaning not held before but held now; coins false before
        // and true now gives true, so that circle plays the drop later.
        bool[] newObjectives = new bool[]{
            !oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Coins),
            !oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.Crystals),
            !oldLevelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) && levelDynamicData.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) };
        // The no-color-switch slot gets an empty string, which ShowProgressText ignores, so that
        // circle shows no count.
        string[] objectiveProgressTexts = new string[]{
            string.Format("{0}<size=30> / {1}</size>", pickedCoinsCount, totalCoins),
            string.Format("{0}<size=30> / {1}</size>", pickedCrystalsCount, totalCrystals),
            string.Empty };

        _timeText.text = TimeStringFromTime(time);
        // The difference appears only after an earlier finish. It is this run minus the old best:
        // 41.9 - 42.5 shows "(-0:00.600)", and a slower run gets a plus sign.
        _differenceText.text = (oldLevelDynamicData.IsFinished) ? string.Format("({0})", TimeStringFromTime(time - oldLevelDynamicData.Time, true)) : string.Empty;
        _levelNameText.text = RenvaNia.LocalizationManager.LocalizedString("LevelName" + levelStaticData.LevelID);
        _levelNumText.text = string.Format("{0} - {1}", IntToRoman.Roman(worldNum + 1), levelNum + 1);

        _medal.MedalType = levelStaticData.MedalTypeForTime(time);
        // The best time and its medal come from the current stored data, not from this run's time.
        _yourBestTimeText.text = TimeStringFromTime(levelDynamicData.Time);
        _yourBestTimeMedal.MedalType = levelStaticData.MedalTypeForTime(levelDynamicData.Time);

        // The lock is shown from the start when the no-color-switch objective was not yet
        // available, and the unlock step further down may open it.
        if (!oldLevelDynamicData.CanCompleteNoColorSwitchObjective) { _levelCompleteCircles[kNoColorSwitchObjectiveIdx].ShowLock(); }
        float nextMedalTime = levelStaticData.NextMedalTimeForTime(levelDynamicData.Time);
        // A next-medal time of 0.1 s or less is treated as none, and the whole next-medal group is
        // hidden.
        if (nextMedalTime > 0.1f)
        {
            _nextMedalTimeText.text = TimeStringFromTime(nextMedalTime);
            _nextMedalMedal.MedalType = levelStaticData.MedalTypeForTime(nextMedalTime);
        }
        else { _nextMedalGO.SetActive(false); }

        for (int i = 0; i < oldObjectives.Length; ++i)
        {
            if (oldObjectives[i])
            {
                _levelCompleteCircles[i].ShowChameleonInstantly();
            }
            else
            {
                _levelCompleteCircles[i].ShowProgressText(objectiveProgressTexts[i]);
            }
        }

        // The main details show first, then the objectives panel, then each new objective in turn.
        yield return new WaitForSeconds(_mainRevealDelay);

        _animator.SetBool("ShowObjectives", true);

        yield return new WaitForSeconds(_objectivesRevealDelay);

        // Each new objective plays its sound and drop, then waits one interval; objectives not
        // newly earned add no delay.
        for (int i = 0; i < newObjectives.Length; ++i)
        {
            if (newObjectives[i])
            {
                _menuSoundManager.PlayObjectiveSound(i);
                _levelCompleteCircles[i].ShowChameleonDrop();
                yield return new WaitForSeconds(_objectivesRevealInterval);
            }
        }

        // The unlock plays only when the no-color-switch objective became available during this
        // run.
        if (!oldLevelDynamicData.CanCompleteNoColorSwitchObjective && levelDynamicData.CanCompleteNoColorSwitchObjective)
        {
            _menuSoundManager.PlayUnlockLock();
            _levelCompleteCircles[kNoColorSwitchObjectiveIdx].Unlock();
            yield return new WaitForSeconds(_objectiveUnlockInterval);
        }

        if (newRecord)
        {
            _animator.SetTrigger("NewBestTime");
            _fireworksPS.SetActive(true);
            _fireworksSoundPlayer.PlaySound();
        }

        if (LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent != null) { LevelCompleteControllerWillShowReplayThumbnailIfAvailableEvent(); }

        _animator.SetTrigger("ShowButtons");

        // The leaderboard is offered only when every objective was already done before this run,
        // judged from the old data.
        if (oldLevelDynamicData.AllObjectivesCompleted)
        {
            yield return new WaitForSeconds(_leaderboardLoadDelay);

            _animator.SetBool("ShowLeaderboardLoading", true);

            _levelCompleteLeaderboard.LoadLeaderboardData(levelStaticData.AndroidLeaderboardID, false, (success) =>
            {
                // The callback can arrive after this screen is destroyed; Unity's null comparison
                // on this then skips the animator calls.
                if (this != null)
                {
                    _animator.SetBool("ShowLeaderboardLoading", false);

                    // On failure only the loading indicator is hidden, so the objectives panel
                    // stays visible.
                    if (success)
                    {
                        _animator.SetBool("ShowObjectives", false);
                        _animator.SetTrigger("ShowLeaderboard");
                    }
                }
            });
        }
    }

    private string TimeStringFromTime(float time, bool showPlusSign = false)
    {
        // The time is formatted as m:ss.mmm. The absolute value is rounded to whole milliseconds
        // first, so 59.9996 becomes 60.000 and prints "1:00.000" rather than "0:59.1000", and
        // 75.25 prints "1:15.250".
        float interimTime = Mathf.RoundToInt(Mathf.Abs(time) * 1000f) / 1000f;
        int mins = Mathf.FloorToInt(interimTime) / 60;
        int secs = Mathf.FloorToInt(interimTime) % 60;
        int milliseconds = Mathf.RoundToInt((interimTime - Mathf.Floor(interimTime)) * 1000);

        // Negative values always get a minus sign, and non-negative ones get a plus only when
        // showPlusSign is set.
        return (time < 0) ? string.Format("-{0}:{1:00}.{2:000}", mins, secs, milliseconds) : string.Format("{0}{1}:{2:00}.{3:000}", showPlusSign ? "+" : string.Empty, mins, secs, milliseconds);
    }

    private void StartLastPlayedLevel()
    {
        // Both long sounds and the fireworks are stopped before the restart, which reloads the
        // world and level held in LevelCompleteSetup.
        _fireworksSoundPlayer.StopSound();
        _finishedJingleSoundPlayer.StopSound();

        _fireworksPS.SetActive(false);

        _animator.SetTrigger("FadeOut");
        PersistentSingleton<MainGameSceneLoader>.Instance.LoadMainGameScene(LevelCompleteSetup.WorldNum, LevelCompleteSetup.LevelNum, 0.7f);
    }

    private void GoToLevelSelectionMenu()
    {
        _fireworksSoundPlayer.StopSound();
        _finishedJingleSoundPlayer.StopSound();

        _animator.SetTrigger("MoveDown");
        // Level selection is set up to open on the level just played, with a move-up intro.
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, LevelCompleteSetup.WorldNum, LevelCompleteSetup.LevelNum, true);
        GameScenesManager.TransitionToScene("LevelSelection", 0.4f);
    }

    private void GoToRateOnTheAppStoreMenu()
    {
        _fireworksSoundPlayer.StopSound();
        _finishedJingleSoundPlayer.StopSound();
        
        _animator.SetTrigger("MoveDown");
        // The rate screen is given the LevelSelection scene name, and level selection is set up
        // the same way as in GoToLevelSelectionMenu.
        RateOnTheAppStoreMenuSetup.Setup("LevelSelection");
        LevelSelectionSetup.Setup(LevelSelectionSetup.IntroAnimationType.MoveUp, LevelCompleteSetup.WorldNum, LevelCompleteSetup.LevelNum, true);
        GameScenesManager.TransitionToScene("RateOnTheAppStore", 0.4f);
    }

    // button callbacks

    public void RestartButtonPressed()
    {
        StartLastPlayedLevel();
    }

    public void ContinueButtonPressed()
    {
        // When a rate request is due, it takes the place of going straight to level selection.
        if (RateOnTheAppStoreManager.ShouldShowRateRequest)
        {
            GoToRateOnTheAppStoreMenu();
        }
        else
        {
            GoToLevelSelectionMenu();
        }
    }

    public void ReplayThumbnailButtonPressed()
    {
    }

    /// <summary>
    /// The object selected at scene start, kept by Start and restored by Update when a controller
    /// has no selection; it may be null.
    /// </summary>
    private GameObject toSelect;
}
