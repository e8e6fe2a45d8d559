/*
 * Drives one level card in a sideways-scrolling level list. Each frame it measures how far the
 * card sits from the horizontal centre of the main camera's view, and scales, lifts and fades the
 * card to match. When the card moves well off screen, it detaches the card from its parent and
 * turns off its animator and input until the card returns. SetInitialState creates one state child
 * and passes the level data into it. The Animate* methods share one pending completion callback,
 * which TransitionDidFinish releases, and button presses are raised again as events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelPanel : MonoBehaviour
{
    public event Action MainButtonPressedEvent;
    public event Action<string> LeaderboardButtonPressedEvent;

    public enum LevelStateEnum
    {
        Locked,
        Unfinished,
        Finished
    }

    public LevelStateEnum LevelState { get { return _levelState; } }


    [SerializeField]
    float _cornerScale = 0.8f;
    [SerializeField]
    float _cornerOffset = 80.0f;

    [SerializeField]
    private Animator _levelStateAnimator;

    [SerializeField]
    private Text _levelNameText;
    [SerializeField]
    private Text _levelNumberText;
    [SerializeField]
    private GameObject _tutorialIndicatorGO;

    [SerializeField]
    private GameObject _finishedLevelPrefab;
    [SerializeField]
    private GameObject _finishedTutorialPrefab;
    [SerializeField]
    private GameObject _lockedPrefab;
    [SerializeField]
    private GameObject _unfinishedPrefab;
    [SerializeField]
    private GameObject _leaderboardPrefab;

    [SerializeField]
    private CanvasGroup _backgroundCanvasGroup;

    private LevelStateEnum _levelState;
    private Vector3 _startLocalPos;
    private Camera _mainCamera;

    /// <summary>
    /// Starts far below any real t, which lies in 0..1. This makes the first Update always refresh,
    /// and lets ForceRefreshPositionBasedVisuals tell that no position has been measured yet.
    /// </summary>
    private float _prevT = float.MinValue;
    /// <summary>
    /// True while the card is detached from its parent; Update skips the visual refresh during that
    /// time.
    /// </summary>
    private bool _outOfBounds = false;
    /// <summary>
    /// Used instead of transform.parent to locate the card, because the card has no parent while it
    /// is out of bounds.
    /// </summary>
    private Transform _originalParentTransform;

    private LevelPanelLocked _levelPanelLocked;
    private LevelPanelUnfinished _levelPanelUnfinished;
    private LevelPanelFinished _levelPanelFinished;
    private LevelPanelLeaderboard _levelPanelLeaderboard;

    private MenuSoundManager _menuSoundManager;

    /// <summary>
    /// One pending completion shared by every transition on this panel; TransitionDidFinish takes
    /// it and clears it.
    /// </summary>
    private Action _completion;


    void Awake()
    {
        _menuSoundManager = PersistentSingleton<MenuSoundManager>.Instance;
        _mainCamera = Camera.main;
    }


    void Start()
    {
        // Captured once in Start, so the vertical offset in RefreshPositionBasedVisuals is always
        // added to the layout position and never to an already offset one.
        _startLocalPos = transform.localPosition;
        _originalParentTransform = transform.parent;
    }


    // Unfortunately we cannot use the swipe delegate methods to do this, because they don't tell us the (X, Y) of all the touches
    void Update()
    {
        if (!_outOfBounds)
        {
            Vector3 levelPanelViewportPoint = _mainCamera.WorldToViewportPoint(_originalParentTransform.TransformPoint(transform.localPosition));
            // t is 1 at the horizontal centre of the view and falls linearly to 0 at either edge:
            // viewport x 0.5 gives 1, x 0.25 gives 1 - 0.5 = 0.5, and x 0 or 1 (or beyond) gives
            // 0.
            float levelPanelPercentageDistanceToCenter = 1.0f - (Mathf.Clamp01(Mathf.Abs(levelPanelViewportPoint.x - 0.5f) * 2.0f));

            // Skipping unchanged values avoids rewriting scale, position and alpha on every frame
            // while the list is still.
            if (levelPanelPercentageDistanceToCenter != _prevT)
            {
                _prevT = levelPanelPercentageDistanceToCenter;
                RefreshPositionBasedVisuals(levelPanelPercentageDistanceToCenter);
            }
        }

    }


    //When interacting, it's important to touch a card AT LEAST one LateUpdate before startin interacting with it.
    void LateUpdate()
    {
        // SetParent(null, false) below leaves localPosition unchanged, so transforming it through
        // the remembered parent still gives the card's place in the list while it is detached.
        Vector3 levelPanelViewportPoint = _mainCamera.WorldToViewportPoint(_originalParentTransform.TransformPoint(transform.localPosition));

        // Allows a margin of 0.2 viewport widths past each edge. The two branches use
        // complementary tests, so the card switches state once per crossing.
        if (!_outOfBounds && (levelPanelViewportPoint.x < -0.2f || levelPanelViewportPoint.x > 1.2f))
        {
            _outOfBounds = true;
            // Stops animation and input for a card that is well off screen, then detaches it.
            _levelStateAnimator.enabled = false;
            _backgroundCanvasGroup.blocksRaycasts = false;
            _backgroundCanvasGroup.interactable = false;
            _originalParentTransform = transform.parent;
            transform.SetParent(null, false);

        }
        else if (_outOfBounds && (levelPanelViewportPoint.x >= -0.2f && levelPanelViewportPoint.x <= 1.2f))
        {
            _outOfBounds = false;
            _levelStateAnimator.enabled = true;
            _backgroundCanvasGroup.blocksRaycasts = true;
            _backgroundCanvasGroup.interactable = true;
            // Reattaches with the same local values the card kept while it was detached.
            transform.SetParent(_originalParentTransform, false);
        }
    }


    /// <summary>
    /// Must run before any Animate* or Pop* call, because it fixes LevelState and creates the state
    /// child that the other methods use. Only one child is created, so at most one of the three
    /// child references is set and the checks below skip the rest. A finished tutorial sets none of
    /// them, so time, medal and objectives are ignored for it.
    /// </summary>
    public void SetInitialState(string levelName, int worldNum, int levelNum, bool isTutorial, LevelStateEnum levelState, float progress, float time, bool objective0, bool objective1, bool objective2, Medal.MedalTypeEnum medalType, int chameleonsToUnlock)
    {
        _levelState = levelState;

        _levelNameText.text = levelName;
        // World and level numbers arrive zero-based. For example, worldNum 1 and levelNum 4 show
        // IntToRoman.Roman(2) followed by " - 5".
        _levelNumberText.text = string.Format("{0} - {1}", IntToRoman.Roman(worldNum + 1), levelNum + 1);

        if (!isTutorial)
        {
            // The indicator is destroyed rather than hidden, so a later call cannot bring it back.
            Destroy(_tutorialIndicatorGO);
        }

        if (_levelState == LevelStateEnum.Locked)
        {
            AddLockedGO();
        }
        else if (_levelState == LevelStateEnum.Unfinished)
        {
            AddUnfinishedGO();
        }
        else //(_levelState == LevelStateEnum.Finished)
        {
            if (isTutorial)
            {
                AddFinishedTutorialGO();
            }
            else
            {
                AddFinishedLevelGO();
            }
        }

        if (_levelPanelLocked)
        {
            _levelPanelLocked.ChameleonsToUnlock = chameleonsToUnlock;
        }

        if (_levelPanelUnfinished)
        {
            _levelPanelUnfinished.Progress = progress;
        }

        if (_levelPanelFinished)
        {
            _levelPanelFinished.MedalType = medalType;
            _levelPanelFinished.LevelTime = time;
            _levelPanelFinished.Objective0Disabled = !objective0;
            _levelPanelFinished.Objective1Disabled = !objective1;
            _levelPanelFinished.Objective2Disabled = !objective2;
        }
    }


    public void AnimateProgressChange(float progress, Action completion)
    {
        // Starting a transition while one is pending only logs an error. The earlier callback is
        // overwritten and never runs.
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;
        // The coroutine animates from the unfinished child's current Progress, so that child must
        // already exist.
        StartCoroutine(ChangeProgressCoroutine(progress));
    }


    public void AnimateTimeChange(float time, Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;
        StartCoroutine(ChangeTimeCoroutine(time));
    }


    public void AnimateUnlock(float progress, Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;

        // Adds the unfinished child beside any existing locked child; the locked child is not
        // removed here.
        AddUnfinishedGO();
        _levelPanelUnfinished.Progress = progress;

        // LateUpdate may have disabled the animator, so it is re-enabled and rebound to its
        // default state before the trigger fires.
        _levelStateAnimator.enabled = true;
        _levelStateAnimator.Rebind();
        // This method does not complete the transition. The callback runs only when
        // TransitionDidFinish is called after the animation.
        _levelStateAnimator.SetTrigger("Unlock");
    }


    public void AnimateFinishLevel(float time, bool objective0, bool objective1, bool objective2, Medal.MedalTypeEnum medalType, Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;

        // Replaces any earlier finished-child reference, so later PopObjective* calls go to this
        // new child.
        AddFinishedLevelGO();
        _levelPanelFinished.MedalType = medalType;
        _levelPanelFinished.LevelTime = time;
        _levelPanelFinished.Objective0Disabled = !objective0;
        _levelPanelFinished.Objective1Disabled = !objective1;
        _levelPanelFinished.Objective2Disabled = !objective2;

        _levelStateAnimator.enabled = true;
        _levelStateAnimator.Rebind();
        _levelStateAnimator.SetTrigger("FinishLevel");
    }


    public void AnimateFinishTutorial(Action completion)
    {
        if (_completion != null)
        {
            Debug.LogError("Running new transition while old one is still active.");
        }

        _completion = completion;

        AddFinishedTutorialGO();

        _levelStateAnimator.enabled = true;
        _levelStateAnimator.Rebind();
        _levelStateAnimator.SetTrigger("FinishTutorial");
    }


    /// <summary>
    /// Objective pops keep their own completion in the finished child and leave this panel's
    /// pending callback untouched. They need a finished level child to exist.
    /// </summary>
    public void PopObjective0(Action completion)
    {
        _levelPanelFinished.PopObjective0(completion);
    }


    public void PopObjective1(Action completion)
    {
        _levelPanelFinished.PopObjective1(completion);
    }


    public void PopObjective2(Action completion)
    {
        _levelPanelFinished.PopObjective2(completion);
    }


    public void LoadLeaderboardData(string leaderboardID, bool onlyFromCache)
    {
        // The leaderboard child is created only on first use; later calls just reload data into
        // it.
        if (_levelPanelLeaderboard == null)
        {
            GameObject leaderboardGO = Instantiate(_leaderboardPrefab);
            leaderboardGO.name = leaderboardGO.name.Replace("(Clone)", string.Empty);
            leaderboardGO.transform.SetParent(transform, false);
            _levelPanelLeaderboard = leaderboardGO.GetComponent<LevelPanelLeaderboard>();
            // Applies the current position fade to the new child at once, because Update refreshes
            // only when the position changes.
            ForceRefreshPositionBasedVisuals();

            // The handler captures the ID from the call that created the child. Later calls with a
            // different ID still forward this first ID.
            _levelPanelLeaderboard.LeaderboardButtonPressedEvent += () =>
            {
                if (LeaderboardButtonPressedEvent != null)
                {
                    LeaderboardButtonPressedEvent(leaderboardID);
                }
            };
        }

        _levelPanelLeaderboard.LoadLeaderboardData(leaderboardID, onlyFromCache);
    }


    public void TransitionDidFinish()
    {
        // The callback is cleared before it is invoked, so it can start the next transition
        // without triggering the pending-transition error. A call with nothing pending does
        // nothing.
        Action completion = _completion;
        _completion = null;

        if (completion != null)
        {
            completion();
        }
    }


    public void MainButtonPressed()
    {
        if (MainButtonPressedEvent != null)
        {
            MainButtonPressedEvent();
        }
    }


    void ForceRefreshPositionBasedVisuals()
    {
        // Refreshes only after Update has measured a position: measured t values lie in 0..1, and
        // the initial marker is far below -1.
        if (_prevT > -1.0f)
        {
            RefreshPositionBasedVisuals(_prevT);
        }
    }


    void RefreshPositionBasedVisuals(float t)
    {
        // Squaring t keeps cards near the edges small and low for longer. For example, t 0.5 gives
        // t² 0.25, a scale of 0.8 + 0.2 * 0.25 = 0.85, and an offset of 80 * 0.75 = 60 with the
        // default fields.
        float scale = Mathf.Lerp(_cornerScale, 1.0f, t * t);
        float offset = Mathf.Lerp(_cornerOffset, 0.0f, t * t);
        transform.localScale = new Vector3(scale, scale, 1.0f);
        transform.localPosition = new Vector3(_startLocalPos.x, _startLocalPos.y + offset, _startLocalPos.z);
        // Maps t 0.5..1 to alpha 0..1, so the background and leaderboard are invisible across the
        // outer half; t 0.75 gives alpha 0.5.
        _backgroundCanvasGroup.alpha = Mathf.Clamp01(t * 2.0f - 1.0f);

        if (_levelPanelLeaderboard != null)
        {
            _levelPanelLeaderboard.Alpha = Mathf.Clamp01(t * 2.0f - 1.0f);
        }
    }


    void AddLockedGO()
    {
        GameObject lockedGO = Instantiate(_lockedPrefab);
        // Strips the suffix that Instantiate adds, so the child carries its prefab's name.
        lockedGO.name = lockedGO.name.Replace("(Clone)", string.Empty);
        lockedGO.transform.SetParent(transform, false);
        _levelPanelLocked = lockedGO.GetComponent<LevelPanelLocked>();
    }


    void AddUnfinishedGO()
    {
        GameObject unfinishedGO = Instantiate(_unfinishedPrefab);
        unfinishedGO.name = unfinishedGO.name.Replace("(Clone)", string.Empty);
        unfinishedGO.transform.SetParent(transform, false);
        _levelPanelUnfinished = unfinishedGO.GetComponent<LevelPanelUnfinished>();
    }


    void AddFinishedLevelGO()
    {
        GameObject finishedGO = Instantiate(_finishedLevelPrefab);
        finishedGO.name = finishedGO.name.Replace("(Clone)", string.Empty);
        finishedGO.transform.SetParent(transform, false);
        _levelPanelFinished = finishedGO.GetComponent<LevelPanelFinished>();
    }


    /// <summary>
    /// No component is kept from the tutorial child, so a finished tutorial has no time, medal or
    /// objectives to update.
    /// </summary>
    void AddFinishedTutorialGO()
    {
        GameObject finishedTutorialGO = Instantiate(_finishedTutorialPrefab);
        finishedTutorialGO.name = finishedTutorialGO.name.Replace("(Clone)", string.Empty);
        finishedTutorialGO.transform.SetParent(transform, false);
    }


    IEnumerator ChangeProgressCoroutine(float progress)
    {
        _menuSoundManager.PlayLevelProgress();

        float startProgress = _levelPanelUnfinished.Progress;
        // Takes half a second per whole unit of progress; for example, going from 0.2 to 0.6 takes
        // 0.2 s.
        float duration = Mathf.Abs(progress - startProgress) * 0.5f;
        float elapsedTime = 0.0f;

        // The loop runs at least one frame even when duration is zero. The assignment after the
        // loop sets the exact target, because the last Lerp step can fall short of it.
        while (elapsedTime <= duration)
        {
            _levelPanelUnfinished.Progress = Mathf.Lerp(startProgress, progress, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        _levelPanelUnfinished.Progress = progress;

        TransitionDidFinish();
    }


    IEnumerator ChangeTimeCoroutine(float time)
    {
        float startTime = _levelPanelFinished.LevelTime;
        // Takes 0.05 s per second of difference; for example, going from 60 to 40 takes 1 s.
        float duration = Mathf.Abs(time - startTime) * 0.05f;
        float elapsedTime = 0.0f;

        while (elapsedTime <= duration)
        {
            _levelPanelFinished.LevelTime = Mathf.Lerp(startTime, time, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        _levelPanelFinished.LevelTime = time;

        TransitionDidFinish();
    }


    int AnimationParamForLevelState(LevelStateEnum levelState, bool isTutorial)
    {
        if (levelState == LevelStateEnum.Finished)
        {
            return isTutorial ? 2 : 3;
        }
        else if (levelState == LevelStateEnum.Locked)
        {
            return 0;
        }

        //LevelStateEnum.Unfinished
        return 1;
    }
}
