/*
 * Shows a short leaderboard with friends and everyone views. LoadLeaderboardData asks the
 * LeaderboardsManager for scores around the current player, then builds and caches a name string
 * and a score string for both scopes. RefreshLeaderboardTexts shows the pair for the scope stored
 * in LocalSettings and dims the other scope's button. The two buttons only change that setting,
 * and its change event, subscribed in Start and removed in OnDestroy, triggers the refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Prime31;

public class LevelCompleteLeaderboard : MonoBehaviour
{
    [SerializeField] private Text _leaderboardNamesText = null;
    [SerializeField] private Text _leaderboardTimesText = null;

    [SerializeField] private Button _friendsButton = null;
    [SerializeField] private Button _everyoneButton = null;
    
    /// <summary>
    /// Cached display strings for each scope, null until a load succeeds.
    /// </summary>
    private string _friendsLeaderboardNames = null;
    private string _friendsLeaderboardScores = null;
    private string _everyoneLeaderboardNames = null;
    private string _everyoneLeaderboardScores = null;

    private void Awake()
    {
        // Called in Awake so the button tints match the saved scope from the first frame; the
        // texts it sets from the still-null caches are cleared in Start.
        RefreshLeaderboardTexts();
    }

    private void Start()
    {
        _leaderboardNamesText.text = string.Empty;
        _leaderboardTimesText.text = string.Empty;

        LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent += HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
    }

    private void OnDestroy()
    {
        LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent -= HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
    }

    public void LoadLeaderboardData(string leaderboardID, bool onlyFromCache, Action<bool> completion)
    {
        PersistentSingleton<LeaderboardsManager>.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard(leaderboardID, onlyFromCache, (error, loadedLeaderboardID, combinedLeaderboard) =>
        {
            // A reply is dropped, and completion is not called, when this component has been
            // destroyed or the reply's leaderboard ID differs from the requested one.
            if (this != null && loadedLeaderboardID == leaderboardID)
            {
                if (!error)
                {
                    CreateNamesAndScores(combinedLeaderboard.FriendsLeaderboard, out _friendsLeaderboardNames, out _friendsLeaderboardScores);
                    CreateNamesAndScores(combinedLeaderboard.EveryoneLeaderboard, out _everyoneLeaderboardNames, out _everyoneLeaderboardScores);
                    RefreshLeaderboardTexts();
                    if (completion != null) { completion(true); }
                }
                else
                {
                    if (completion != null) { completion(false); }
                }
            }
        });
    }

    private void CreateNamesAndScores (List<GPGScore> leaderboard, out string names, out string scores)
    {
        names = string.Empty;
        scores = string.Empty;
        int i = 0;
        foreach (GPGScore score in leaderboard)
        {
            // Display names are cut to at most 25 characters.
            string displayName = score.displayName.Substring(0, Mathf.Min(score.displayName.Length, 25));
            // Only the first row has no leading newline, so three scores give "1 - A\n2 - B\n3 -
            // C" with matching score lines, and an empty list leaves both strings empty.
            if (i == 0)
            {
                names = names + string.Format("{0} - {1}", i+1, displayName);
                scores = scores + string.Format("{0}", score.formattedScore);
            }
            else
            {
                names = names + string.Format("\n{0} - {1}", i + 1, displayName);
                scores = scores + string.Format("\n{0}", score.formattedScore);
            }

            ++i;
        }
    }

    private void RefreshLeaderboardTexts()
    {
        if (LocalSettings.LevelSelelectionLeaderboardScope == LeaderboardsManager.LeaderboardScope.Friends)
        {
            ColorBlock cb = _friendsButton.colors;
            // ColorBlock is a struct, so it is edited as a copy and assigned back. The active
            // scope's button is at full alpha and the other at 0.3, with the highlighted and
            // disabled colors set to match the normal color.
            cb.normalColor = cb.normalColor.ColorWithAlpha(1);
            cb.highlightedColor = cb.normalColor;
            cb.disabledColor = cb.normalColor;
            _friendsButton.colors = cb;

            cb = _everyoneButton.colors;
            cb.normalColor = cb.normalColor.ColorWithAlpha(0.3f);
            cb.highlightedColor = cb.normalColor;
            cb.disabledColor = cb.normalColor;
            _everyoneButton.colors = cb;

            _leaderboardNamesText.text = _friendsLeaderboardNames;
            _leaderboardTimesText.text = _friendsLeaderboardScores;

        }
        else
        {
            ColorBlock cb = _friendsButton.colors;
            cb.normalColor = cb.normalColor.ColorWithAlpha(0.3f);
            cb.highlightedColor = cb.normalColor;
            cb.disabledColor = cb.normalColor;
            _friendsButton.colors = cb;

            cb = _everyoneButton.colors;
            cb.normalColor = cb.normalColor.ColorWithAlpha(1);
            cb.highlightedColor = cb.normalColor;
            cb.disabledColor = cb.normalColor;
            _everyoneButton.colors = cb;

            _leaderboardNamesText.text = _everyoneLeaderboardNames;
            _leaderboardTimesText.text = _everyoneLeaderboardScores;
        }
    }

    // input

    public void FriendsButtonPressed()
    {
        LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Friends;
    }

    public void EveryoneButtonPressed()
    {
        LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Everyone;
    }

    // events

    private void HandleLevelSelelectionLeaderboardScopeHasChangedEvent(LeaderboardsManager.LeaderboardScope scope)
    {
        RefreshLeaderboardTexts();
    }
}
