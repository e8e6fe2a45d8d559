// Stand-in for the Prime31 Google Play Games plug-in: an in-memory sign-in service and
// leaderboard/achievement server for one fixed local player. Events are raised
// on a later frame, as a real service answers, by a hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope
	{
		AllTime
	}

	public class GPGScore
	{
		public string displayName;
		public long value;
		// value read as milliseconds, shown as m:ss.fff like the game's own level times.
		public string formattedScore;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;	// player id
		// Sign-in always succeeds here, so this one is never raised.
		public static event Action<string> authenticationFailedEvent { add { } remove { } }
		public static event Action userSignedOutEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;	// leaderboard id, error

		internal static void Reset()
		{
			authenticationSucceededEvent = null; userSignedOutEvent = null; loadScoresSucceededEvent = null; loadScoresFailedEvent = null;
		}

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			Courier.Later(() => { if (authenticationSucceededEvent != null) { authenticationSucceededEvent(playerId); } });
		}

		internal static void RaiseUserSignedOut()
		{
			Courier.Later(() => { if (userSignedOutEvent != null) { userSignedOutEvent(); } });
		}

		internal static void RaiseLoadScoresSucceeded(List<GPGScore> scores)
		{
			Courier.Later(() => { if (loadScoresSucceededEvent != null) { loadScoresSucceededEvent(scores); } });
		}

		internal static void RaiseLoadScoresFailed(string leaderboardId, string error)
		{
			Courier.Later(() => { if (loadScoresFailedEvent != null) { loadScoresFailedEvent(leaderboardId, error); } });
		}
	}

	// Delivers the answers queued before this frame, one frame or more after the call.
	internal class Courier : MonoBehaviour
	{
		private static Courier _instance;
		internal static Queue<Action> _answers = new Queue<Action>();

		internal static void Later(Action answer)
		{
			if (_instance == null) { GameObject go = new GameObject("PlayGameServices"); DontDestroyOnLoad(go); _instance = go.AddComponent<Courier>(); }
			_answers.Enqueue(answer);
		}

		private void Update()
		{
			for (int n = _answers.Count; n > 0; n--) { _answers.Dequeue()(); }
		}
	}

	public static class PlayGameServices
	{
		private const string kLocalPlayerId = "local-player";
		private const string kLocalPlayerName = "Player";

		private static bool _signedIn;
		// leaderboard id -> the local player's best score (scores are times: lower is better)
		private static Dictionary<string, long> _bestScores = new Dictionary<string, long>();
		private static HashSet<string> _achievements = new HashSet<string>();

		// For tests: signed out, no scores, no achievements, no subscribers left from destroyed objects.
		public static void Reset()
		{
			GPGManager.Reset();
			_signedIn = false;
			_bestScores.Clear();
			_achievements.Clear();
			Courier._answers.Clear();
		}

		public static bool isSignedIn()
		{
			return _signedIn;
		}

		public static void authenticate()
		{
			_signedIn = true;
			GPGManager.RaiseAuthenticationSucceeded(kLocalPlayerId);
		}

		public static void signOut()
		{
			_signedIn = false;
			GPGManager.RaiseUserSignedOut();
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			if (!_signedIn)
			{
				Debug.Log("[PlayGameServices] submitScore ignored, not signed in: " + leaderboardId);
				return;
			}
			long best;
			if (!_bestScores.TryGetValue(leaderboardId, out best) || score < best)
			{
				_bestScores[leaderboardId] = score;
			}
		}

		// The one row is the local player's own score, for friends (isSocial) and everyone alike;
		// timeScope and forceReload change nothing here.
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool forceReload)
		{
			if (!_signedIn)
			{
				GPGManager.RaiseLoadScoresFailed(leaderboardId, "not signed in");
				return;
			}
			List<GPGScore> scores = new List<GPGScore>();
			long best;
			if (leaderboardId != null && _bestScores.TryGetValue(leaderboardId, out best))
			{
				scores.Add(new GPGScore { displayName = kLocalPlayerName, value = best, formattedScore = FormatTime(best) });
			}
			GPGManager.RaiseLoadScoresSucceeded(scores);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!_signedIn)
			{
				Debug.Log("[PlayGameServices] unlockAchievement ignored, not signed in: " + achievementId);
				return;
			}
			if (_achievements.Add(achievementId)) { Debug.Log("[PlayGameServices] achievement unlocked: " + achievementId); }
		}

		public static void showAchievements()
		{
			List<string> ids = new List<string>(_achievements);
			ids.Sort(string.CompareOrdinal);
			Debug.Log("[PlayGameServices] showAchievements: " + ids.Count + " unlocked (" + string.Join(", ", ids) + ")");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("[PlayGameServices] showLeaderboard: " + leaderboardId);
		}

		private static string FormatTime(long milliseconds)
		{
			string sign = milliseconds < 0 ? "-" : string.Empty;
			long ms = Math.Abs(milliseconds);
			return string.Format("{0}{1}:{2:00}.{3:000}", sign, ms / 60000, (ms / 1000) % 60, ms % 1000);
		}
	}
}
