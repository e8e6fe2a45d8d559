/*
 * Fetches a leaderboard from Google Play Game Services with two requests, builds a
 * CombinedLeaderboard from the friends list and the everyone list, and caches it per leaderboard
 * ID for five minutes. Load3ScoresAroundCurrentPlayerInLeaderboard answers from the cache or
 * starts the chain. leaderboardSucceedSocial stores the first result and issues the second
 * request, and leaderboardSucceedPublic builds, caches and reports the result. The pending ID, the
 * callback and the first score list sit in shared fields, so only one load is tracked at a time.
 * Callbacks get an error flag first, then the ID, then the leaderboard or null.
 */
using UnityEngine;
using System.Collections.Generic;
using NorbeDor;
using System;
using Prime31;

public class CombinedLeaderboard
{
	public CombinedLeaderboard(List<GPGScore> friendsLeaderboard, List<GPGScore> everyoneLeaderboard)
	{
		FriendsLeaderboard = friendsLeaderboard;
		EveryoneLeaderboard = everyoneLeaderboard;
		// unscaledTime keeps the cache age independent of Time.timeScale.
		_creationTime = Time.unscaledTime;
	}
	
	private float _creationTime;

	public List<GPGScore> FriendsLeaderboard
	{
		get;
		private set;
	}
	
	public List<GPGScore> EveryoneLeaderboard
	{
		get;
		private set;
	}
	
	public float TimeSinceCreated
	{
		get
		{
			return Time.unscaledTime - _creationTime;
		}
	}
}

public class LeaderboardsManager : PersistentSingleton<LeaderboardsManager>
{

    #region constants

    /// <summary>
    /// 300 seconds.
    /// </summary>
    const float kMaxCacheTime = 5 * 60.0f;

    #endregion

    #region vars
	
	Dictionary<string, CombinedLeaderboard> _leaderboards;

	#endregion
	
	#region methods

	// Use this for initialization
	private void Awake() 
	{
		_leaderboards = new Dictionary<string, CombinedLeaderboard>();
	}

    public void Load3ScoresAroundCurrentPlayerInLeaderboard(string leaderboardID, bool onlyFromCache, Action<bool, string, CombinedLeaderboard> completion)
    { 
        
        CombinedLeaderboard combinedLeaderboard;
        _leaderboards.TryGetValue(leaderboardID, out combinedLeaderboard);
        
        // A fresh cache entry is returned at once with error false, and no request is made. On a
        // miss with onlyFromCache true, nothing is requested and completion is not called.
        if (combinedLeaderboard != null && combinedLeaderboard.TimeSinceCreated <= kMaxCacheTime)
        {
            if (completion != null)
            {
                completion(false, leaderboardID, combinedLeaderboard);
            }
        }
        else if (onlyFromCache == false)
        {
			if (PlayGameServices.isSignedIn() == false)
            {
                if (completion != null)
                {
                    completion(true, leaderboardID, null);
                }
                return;
            }
            
			// Handlers are attached before the request so that a quick answer is not missed;
			// whichever handler ends the chain detaches them.
			GPGManager.loadScoresFailedEvent += leaderboardFailHandler;
			GPGManager.loadScoresSucceededEvent += leaderboardSucceedSocial;
            
            completionCallback = completion;
            currentLeaderboardLoading = leaderboardID;
			PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, true, false);
		}
    }
	
	public void leaderboardFailHandler( string leaderboardID, string error)
	{
		// All three handlers are removed because a failure can arrive during either request;
		// removing a handler that is not attached has no effect.
		GPGManager.loadScoresFailedEvent -= leaderboardFailHandler;
		GPGManager.loadScoresSucceededEvent -= leaderboardSucceedSocial;
		GPGManager.loadScoresSucceededEvent -= leaderboardSucceedPublic;
		
		if (completionCallback != null)
		{
			completionCallback(true, leaderboardID, null);
		}
	}
	
	public void leaderboardSucceedSocial(List<GPGScore> scores )
	{
		socialScores = scores;
		
		GPGManager.loadScoresSucceededEvent -= leaderboardSucceedSocial;
		// Swapping handlers before the second request sends its success to
		// leaderboardSucceedPublic instead of back here.
		GPGManager.loadScoresSucceededEvent += leaderboardSucceedPublic;
		
		PlayGameServices.loadScoresForLeaderboard( currentLeaderboardLoading, GPGLeaderboardTimeScope.AllTime, false, false);

	}
	
	public void leaderboardSucceedPublic( List<GPGScore> scores )
	{
		GPGManager.loadScoresFailedEvent -= leaderboardFailHandler;
		GPGManager.loadScoresSucceededEvent -= leaderboardSucceedPublic;
		
		// A null list from either request is reported as an error.
		if ((socialScores == null || scores == null) && completionCallback != null)
		{
			completionCallback(true, currentLeaderboardLoading, null);
			return;
		}
        else if (socialScores == null || scores == null)
        {
            return;
        }
		
		var combinedLeaderboard = new CombinedLeaderboard(socialScores, scores);
		// Replacing the entry restarts its five-minute cache age.
		_leaderboards[currentLeaderboardLoading] = combinedLeaderboard;
		
		if (completionCallback != null)
		{
			completionCallback(false, currentLeaderboardLoading ,combinedLeaderboard);
			socialScores = null;
		}
        else
        {
            return;
        }
	
	}

	List<GPGScore> socialScores;
	string currentLeaderboardLoading;
	Action<bool, string ,CombinedLeaderboard> completionCallback;

    public void ReportScore(string leaderboardID, int score)
    {
		PlayGameServices.submitScore(leaderboardID, score, string.Empty);
    }
	
	#endregion
	
	#region public types
	
	public enum LeaderboardScope
	{
		Friends,
		Everyone
	}
	
	#endregion

}
