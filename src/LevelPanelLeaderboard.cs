/*
 * Shows a short leaderboard on a level card. LoadLeaderboardData asks LeaderboardsManager for
 * scores around the current player, turns the friends and everyone lists into newline-separated
 * rank-and-name and score text, and drives loading and showing states on an Animator. Responses
 * that arrive for a destroyed panel or for a different ID are dropped. The friends and everyone
 * buttons write the scope to LocalSettings, whose change event refreshes the texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LevelPanelLeaderboard : MonoBehaviour
{
    public event Action LeaderboardButtonPressedEvent;

    /// <summary>
    /// Set by the owning panel so the leaderboard fades with the card's position.
    /// </summary>
    public float Alpha { set { _canvasGroup.alpha = value; } }
    public string LeaderdoardID { get { return _leaderboardID; } }


    [SerializeField]
    private CanvasGroup _canvasGroup;
    [SerializeField]
    private Text _leaderboardNamesText;
    [SerializeField]
    private Text _leaderboardTimesText;
    [SerializeField]
    private Button _friendsButton;
    [SerializeField]
    private Button _everyoneButton;
    [SerializeField]
    private Animator _animator;

    private string _leaderboardID;
    /// <summary>
    /// Built by CreateNamesAndScores from the last successful load; null until then.
    /// </summary>
    private string _friendsLeaderboardNames;
    private string _friendsLeaderboardScores;
    private string _everyoneLeaderboardNames;
    private string _everyoneLeaderboardScores;


    void Awake()
    {
    }


    void Start()
    {
        _leaderboardNamesText.text = string.Empty;
        _leaderboardTimesText.text = string.Empty;
        RefreshLeaderboardTexts();

        // The event is static, so OnDestroy removes the handler to stop a destroyed panel from
        // being called.
        LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent += HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
    }


    void OnDestroy()
    {
        LocalSettings.LevelSelelectionLeaderboardScopeHasChangedEvent -= HandleLevelSelelectionLeaderboardScopeHasChangedEvent;
    }


    void RefreshLeaderboardTexts()
    {
        LeaderboardsManager.LeaderboardScope scope = LocalSettings.LevelSelelectionLeaderboardScope;

        ColorBlock colorBlock = _friendsButton.colors;
        // The normal colour is copied into the highlighted and disabled colours, so each button
        // keeps one look in every state. The friends button is dimmed to 0.3 alpha and the
        // everyone button is fully opaque.
        colorBlock.normalColor = colorBlock.normalColor.ColorWithAlpha(0.3f);
        colorBlock.highlightedColor = colorBlock.normalColor;
        colorBlock.disabledColor = colorBlock.normalColor;
        _friendsButton.colors = colorBlock;

        colorBlock = _everyoneButton.colors;
        colorBlock.normalColor = colorBlock.normalColor.ColorWithAlpha(1.0f);
        colorBlock.highlightedColor = colorBlock.normalColor;
        colorBlock.disabledColor = colorBlock.normalColor;
        _everyoneButton.colors = colorBlock;

        // These stay null until a load succeeds, which leaves the texts empty.
        _leaderboardNamesText.text = _everyoneLeaderboardNames;
        _leaderboardTimesText.text = _everyoneLeaderboardScores;
    }


    void CreateNamesAndScores(List<Prime31.GPGScore> leaderboard, out string names, out string scores)
    {
        names = string.Empty;
        scores = string.Empty;

        int index = 0;
        // A missing list gives two empty strings.
        if (leaderboard == null)
        {
            return;
        }
        foreach (Prime31.GPGScore score in leaderboard)
        {
            // Display names are cut to at most 25 characters.
            string displayName = score.displayName.Substring(0, Mathf.Min(score.displayName.Length, 25)); 
            // Newlines go between entries, not after the last one. For example, two scores give
            // names "1 - A", a newline, then "2 - B", with the scores on two matching lines.
            if (index == 0)
            {
                names = names + string.Format("{0} - {1}", index + 1, displayName);
                scores = scores + string.Format("{0}", score.formattedScore);
            }
            else
            {
                names = names + string.Format("\n{0} - {1}", index + 1, displayName);
                scores = scores + string.Format("\n{0}", score.formattedScore);
            }

            ++index;
        }
    }


    void HandleLevelSelelectionLeaderboardScopeHasChangedEvent(LeaderboardsManager.LeaderboardScope scope)
    {
        RefreshLeaderboardTexts();
    }


    public void LoadLeaderboardData(string leaderboardID, bool onlyFromCache)
    {
        _animator.enabled = true;

        // Cache-only loads skip the loading state.
        if (!onlyFromCache)
        {
            _animator.SetBool("LeaderboardLoading", true);
        }
        
        _leaderboardID = leaderboardID;

        PersistentSingleton<LeaderboardsManager>.Instance.Load3ScoresAroundCurrentPlayerInLeaderboard(leaderboardID, onlyFromCache, (error, loadedLeaderboardID, combinedLeaderboard) =>
        {
            // Unity makes a destroyed component compare equal to null, so a callback that arrives
            // after the card is gone is ignored. Responses for an ID other than the one this call
            // requested are ignored too.
            if (this != null && loadedLeaderboardID == leaderboardID)
            {
                _animator.SetBool("LeaderboardLoading", false);
                _animator.Update(0.01f); //Need to tell _animator the state of the current parameters. 0.01 seconds is as low as I can go.

                if (!error)
                {
                    CreateNamesAndScores(combinedLeaderboard.FriendsLeaderboard, out _friendsLeaderboardNames, out _friendsLeaderboardScores);
                    CreateNamesAndScores(combinedLeaderboard.EveryoneLeaderboard, out _everyoneLeaderboardNames, out _everyoneLeaderboardScores);
                    RefreshLeaderboardTexts();

                    _animator.SetBool("ShowLeaderboard", true);
                }
                else
                {
                    //We just don't show anything.
                    _animator.enabled = false;
                }
            }
        });
    }


    public void FriendsButtonPressed()
    {
        LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Friends;
    }


    public void EveryoneButtonPressed()
    {
        LocalSettings.LevelSelelectionLeaderboardScope = LeaderboardsManager.LeaderboardScope.Everyone;
    }


    public void LeaderboardButtonPressed()
    {
        if (LeaderboardButtonPressedEvent != null)
        {
            LeaderboardButtonPressedEvent();
        }
    }


    public void ShowAnimationDidFinish()
    {
        // LoadLeaderboardData re-enables the animator for the next load.
        _animator.enabled = false;
    }
}
