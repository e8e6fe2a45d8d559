/*
 * Connects the game to Play Game Services and handles native callbacks that deliver JSON strings.
 * Awake sets up a GameCenterDynamicData holder, which OnApplicationQuit writes to GameCenter.dat
 * under the persistent data path; the holder carries the last loaded achievements and any scores
 * whose report came back with an error. ReportScoreHandler records those failed scores.
 * LocalPlayerAuthenticatedHandler marks the player as signed in, replays the stored scores through
 * ReportScore, and then raises its event. The two leaderboard handlers parse friend and global
 * score lists into LeaderboardItem arrays and answer the most recently queued completion for that
 * leaderboard ID.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SimpleJSON;
using UnityEngine;
using Prime31;

namespace NorbeDor
{	
	public class GameCenterManager : PersistentSingleton<GameCenterManager>
	{
		/// <summary>
		/// Receives one leaderboard query result: the error flag, the leaderboard ID read back from
		/// the callback, and the parsed friend and global rows, each array sized to the number of
		/// entries in the JSON.
		/// </summary>
		public delegate void RetrieveScoresInLeaderboardDelegate(bool error, string leaderboardID, LeaderboardItem[] friendsLeaderboard, LeaderboardItem[] everyoneLeaderboard);
		
		public event Action LocalPlayerDidAuthenticateEvent;
		public event Action LocalPlayerDidUnauthenticateEvent;
		public event Action<Achievement[]> AchievementsWereLoadedEvent;

		private const string kGameCenterDynamicDataFileName = "GameCenter.dat";
		private const string kGameCenterDynamicDataKey = "GameCenterDynamicData";
				
		private GameCenterDynamicData _gameCenterDynamicData;

		/// <summary>
		/// Set only by the two authentication handlers, so it stays false until
		/// LocalPlayerAuthenticatedHandler runs.
		/// </summary>
		private bool _authenticated = false;
		public bool IsLocalPlayerAuthenticated
		{
			get
			{
				return _authenticated;
			}
		}

		/// <summary>
		/// Returns whatever LoadAchievementsHandler last stored; before any load it is whatever the
		/// dynamic data holder started with.
		/// </summary>
		public Achievement[] LastLoadedAchievements
		{
			get
			{
				return _gameCenterDynamicData.LastLoadedAchievements;
			}
		}
		
		/// <summary>
		/// Pending completions keyed by leaderboard ID, each list used as a stack: the matching
		/// handler calls and removes the last entry, so two queued requests for one ID are answered
		/// newest first.
		/// </summary>
		private Dictionary<string, List<RetrieveScoresInLeaderboardDelegate>> retrieveTop3ScoreInLeaderboardCompletions = new Dictionary<string, List<RetrieveScoresInLeaderboardDelegate>>();
		private Dictionary<string, List<RetrieveScoresInLeaderboardDelegate>> retrieve3ScoresAroundCurrentPlayerInLeaderboardCompletions = new Dictionary<string, List<RetrieveScoresInLeaderboardDelegate>>();
		
		#region Initializer
		public void Awake()
		{
			// Falling back to a new instance when loading yields null keeps LastLoadedAchievements
			// and the score store from dereferencing null later.
			this._gameCenterDynamicData = LoadGameCenterDynamicData();
			
			if(this._gameCenterDynamicData == null)
			{
				this._gameCenterDynamicData = new GameCenterDynamicData();
			}
		}

        /// <summary>
        /// The holder is written only here; nothing else in this class saves it.
        /// </summary>
        void OnApplicationQuit()
        {
            SaveGameCenterDynamicData(this._gameCenterDynamicData);
        }
		
		public void Init()
		{	
		}
		#endregion
		
		#region Friends and Leaderboards
		
		public void RetrieveTop3ScoresInLeaderboard(string leaderboardID, RetrieveScoresInLeaderboardDelegate completion)
		{

				return;
		}
		
		public void Retrieve3ScoresAroundCurrentPlayerInLeaderboard(string leaderboardID, RetrieveScoresInLeaderboardDelegate completion)
		{
	
				return;
		}
		
		/// <summary>
		/// Reports the score.
		/// </summary>
		/// <param name="leaderboardID">Leaderboard I.</param>
		/// <param name="score">Score.</param>
		public void ReportScore(string leaderboardID, int score)
		{


			// A null or empty leaderboard ID is dropped before anything is reported.
			if(leaderboardID == null || leaderboardID == string.Empty)
			{
				return;
			}

			PlayGameServices.submitScore(leaderboardID, score, string.Empty);

		}
		
		/// <summary>
		/// Reports the achievement.
		/// </summary>
		/// <param name="achievementID">Achievement I.</param>
		/// <param name="percent">Percent (between 0 and 100).</param>
		public void ReportAchievement(string achievementID, float percent)
		{


			// A null or empty achievement ID is ignored.
			if(achievementID == null || achievementID == string.Empty)
			{
				return;
			}

			// Only a full percent unlocks the achievement through Play Game Services.
			if(percent >= 100f)
			{
				PlayGameServices.unlockAchievement(achievementID, true);
			}


		}
		
		/// <summary>
		/// Presents the game center view controller.
		/// </summary>
		public void PresentGameCenterViewController()
		{

		}

		/// <summary>
		/// Presents the leaderboard view controller.
		/// </summary>
		public void PresentLeaderboardViewController(string leaderboardID)
		{

			// Passes the ID through with no empty check, unlike the report methods.
			PlayGameServices.showLeaderboard(leaderboardID);
		}
		
		/// <summary>
		/// Loads the achievements.
		/// </summary>
		public void LoadAchievements()
		{


		}
		
		/// <summary>
		/// Resets the achievements.
		/// </summary>
		public void ResetAchievements()
		{
		
		}

		#endregion
		
		#region Dynamic Data

		private static void SaveGameCenterDynamicData(GameCenterDynamicData gameCenterDynamicData)
		{
			// The path is the persistent data path joined to the file name with a forward slash,
			// e.g. <persistentDataPath>/GameCenter.dat.
			SerializationHelpers.SerializeObjectToFile<GameCenterDynamicData>(Application.persistentDataPath+"/"+kGameCenterDynamicDataFileName, gameCenterDynamicData);
		}
		
		private static GameCenterDynamicData LoadGameCenterDynamicData()
		{


            return null;
		}

		#endregion
		
		#region Submit non-submitted scores
		
		private void ResubmitNonSubmittedScores()
		{
			// Copying first lets the stored map be cleared before reporting, so scores that fail
			// again can be added back to it (as ReportScoreHandler does) without changing the
			// collection being enumerated.
			Dictionary<string, int> copyDictionary = new Dictionary<string, int>(this._gameCenterDynamicData.NonSubmittedScores);
			
			// Clearing before the loop means only scores that fail again end up stored, not the
			// whole old set.
			this._gameCenterDynamicData.ClearNonSubmittedScores();
			
			foreach(KeyValuePair<string, int> pair in copyDictionary)
			{
				this.ReportScore(pair.Key, pair.Value);
			}
		}
		#endregion
		
		#region Objective-C interface callbacks
		/// <summary>
		/// This method is called by the objective-c interface when local player has been authenticated on GameCenter successfully
		/// </summary>
		public void LocalPlayerAuthenticatedHandler()
		{
			// The flag is set before resubmitting so anything that checks
			// IsLocalPlayerAuthenticated during the replay already sees the player as signed in;
			// listeners are told only after the replay has been started.
			this._authenticated = true;
			this.ResubmitNonSubmittedScores();
			if(this.LocalPlayerDidAuthenticateEvent != null) { this.LocalPlayerDidAuthenticateEvent(); }
		}
		/// <summary>
		/// This method is called by the objective-c interface when local player hasn't been yet authenticated on GameCenter
		/// </summary>
		public void LocalPlayerNotAuthenticatedHandler()
		{
			// Stored unsubmitted scores are left in place and are replayed at the next successful
			// authentication.
			this._authenticated = false;
			if(this.LocalPlayerDidUnauthenticateEvent != null) { this.LocalPlayerDidUnauthenticateEvent(); }
		}
		
		public void Retrieve3ScoresAroundCurrentPlayerInLeaderboardHandler(string message)
		{
			JSONNode scoreJSON = JSON.Parse (message);
			// Only a positive error value counts as failure here, so -1 reads as success;
			// RetrieveTop3ScoresInLeaderboardHandler treats any non-zero value as failure.
			bool error = scoreJSON ["error"].AsInt > 0;
			
			string leaderboardID = scoreJSON ["leaderboardID"].Value;

			// Each row maps playerDisplayName, score, formattedScore, isLocalPlayer (non-zero
			// means true) and rank; globalScores below uses the same mapping.
			JSONArray leaderboardFriendsJSON = scoreJSON ["friendScores"].AsArray;
			LeaderboardItem[] leaderboardItemsFriends = new LeaderboardItem[leaderboardFriendsJSON.Count];

			for(int i = 0; i < leaderboardFriendsJSON.Count; i++)
			{
				JSONNode leaderboardItemJSON = leaderboardFriendsJSON[i];
				leaderboardItemsFriends [i] = new LeaderboardItem (
					playerDisplayName: leaderboardItemJSON["playerDisplayName"].Value,
					score: leaderboardItemJSON["score"].AsInt,
					formattedScore: leaderboardItemJSON["formattedScore"].Value,
					isLocalPlayer: leaderboardItemJSON["isLocalPlayer"].AsInt != 0,
					rank: leaderboardItemJSON["rank"].AsInt
				); 
			}

			JSONArray leaderboardEveryoneJSON = scoreJSON ["globalScores"].AsArray;
			LeaderboardItem[] leaderboardItemsEveryone = new LeaderboardItem[leaderboardEveryoneJSON.Count];
			
			for(int i = 0; i < leaderboardEveryoneJSON.Count; i++)
			{
				JSONNode leaderboardItemJSON = leaderboardEveryoneJSON[i];
				leaderboardItemsEveryone [i] = new LeaderboardItem (
					playerDisplayName: leaderboardItemJSON ["playerDisplayName"].Value,
					score: leaderboardItemJSON ["score"].AsInt,
					formattedScore: leaderboardItemJSON ["formattedScore"].Value,
					isLocalPlayer: leaderboardItemJSON ["isLocalPlayer"].AsInt != 0,
					rank: leaderboardItemJSON ["rank"].AsInt
				); 
			}

			// Parsing happens before this lookup, so a callback for an ID with no queued
			// completion is parsed, logged and discarded.
			if (!this.retrieve3ScoresAroundCurrentPlayerInLeaderboardCompletions.ContainsKey (leaderboardID)) {
				Debug.LogWarning ("retrieve3ScoresAroundCurrentPlayerInLeaderboardCompletions does not exist for specified leaderboard: " + leaderboardID);
				return;
			}

			List<RetrieveScoresInLeaderboardDelegate> completions = this.retrieve3ScoresAroundCurrentPlayerInLeaderboardCompletions [leaderboardID];
			
			if (completions.Count == 0) {
				Debug.LogWarning ("retrieve3ScoresAroundCurrentPlayerInLeaderboardCompletions does not exist for specified leaderboard: " + leaderboardID);
				return;
			}

			// Calls the newest completion and then removes it; earlier completions for the same ID
			// wait for later callbacks.
			completions [completions.Count - 1] (error, leaderboardID, leaderboardItemsFriends, leaderboardItemsEveryone);
			completions.RemoveAt (completions.Count - 1);
		}
		public void RetrieveTop3ScoresInLeaderboardHandler(string message)
		{
			JSONNode scoreJSON = JSON.Parse (message);
			// Any non-zero error, positive or negative, counts as failure.
			bool error = scoreJSON ["error"].AsInt != 0;
			
			string leaderboardID = scoreJSON ["leaderboardID"].Value;
			
			JSONArray leaderboardFriendsJSON = scoreJSON ["friendScores"].AsArray;
			LeaderboardItem[] leaderboardItemsFriends = new LeaderboardItem[leaderboardFriendsJSON.Count];
			
			for(int i = 0; i < leaderboardFriendsJSON.Count; i++)
			{
				JSONNode leaderboardItemJSON = leaderboardFriendsJSON[i];
				leaderboardItemsFriends [i] = new LeaderboardItem (
					playerDisplayName: leaderboardItemJSON ["playerDisplayName"].Value,
					score: leaderboardItemJSON ["score"].AsInt,
					formattedScore: leaderboardItemJSON ["formattedScore"].Value,
					isLocalPlayer: leaderboardItemJSON ["isLocalPlayer"].AsInt != 0,
					rank: leaderboardItemJSON ["rank"].AsInt
				); 
			}
			
			JSONArray leaderboardEveryoneJSON = scoreJSON ["globalScores"].AsArray;
			LeaderboardItem[] leaderboardItemsEveryone = new LeaderboardItem[leaderboardEveryoneJSON.Count];
			
			for(int i = 0; i < leaderboardEveryoneJSON.Count; i++)
			{
				JSONNode leaderboardItemJSON = leaderboardEveryoneJSON[i];
				leaderboardItemsEveryone [i] = new LeaderboardItem (
					playerDisplayName: leaderboardItemJSON ["playerDisplayName"].Value,
					score: leaderboardItemJSON ["score"].AsInt,
					formattedScore: leaderboardItemJSON ["formattedScore"].Value,
					isLocalPlayer: leaderboardItemJSON ["isLocalPlayer"].AsInt != 0,
					rank: leaderboardItemJSON ["rank"].AsInt
				); 
			}
			
			if (!this.retrieveTop3ScoreInLeaderboardCompletions.ContainsKey (leaderboardID)) {
				Debug.LogWarning ("retrieveTop3ScoreInLeaderboardCompletions does not exist for specified leaderboard: " + leaderboardID);
				return;
			}
			
			List<RetrieveScoresInLeaderboardDelegate> completions = this.retrieveTop3ScoreInLeaderboardCompletions [leaderboardID];
			
			if (completions.Count == 0) {
				Debug.LogWarning ("retrieveTop3ScoreInLeaderboardCompletions does not exist for specified leaderboard: " + leaderboardID);
				return;
			}
			
			completions [completions.Count - 1] (error, leaderboardID, leaderboardItemsFriends, leaderboardItemsEveryone);
			completions.RemoveAt (completions.Count - 1);
		}
		public void ReportScoreHandler(string message)
		{
			JSONNode scoreJSON = JSON.Parse (message);
			// Only failed reports are kept; e.g. {"error":1,"score":500,"leaderboardID":"x"}
			// stores 500 for x, while a message with error 0 changes nothing.
			bool error = scoreJSON ["error"].AsInt != 0;
			int score = scoreJSON ["score"].AsInt;
			string leaderboardID = scoreJSON ["leaderboardID"].Value;
			if (error) {
				this._gameCenterDynamicData.AddNonSubmittedScore (leaderboardID, score);
			}
		}
		public void LoadAchievementsHandler(string message)
		{

            // Expects the whole message to be a JSON array of objects with identifier and
            // percentComplete fields.
            JSONArray achievementsArrayJSON = JSON.Parse(message).AsArray;
            Achievement[] achievements = new Achievement[achievementsArrayJSON.Count];

            for (int i = 0; i < achievementsArrayJSON.Count; i++)
            {
                JSONNode achievementJSON = achievementsArrayJSON[i];
                achievements[i] = new Achievement(
                    identifier: achievementJSON["identifier"].Value,
                    percentComplete: achievementJSON["percentComplete"].AsFloat
                );
            }

            // Stored before the event is raised, so a listener that reads LastLoadedAchievements
            // sees the same array it was passed.
            this._gameCenterDynamicData.LastLoadedAchievements = achievements;

            if (this.AchievementsWereLoadedEvent != null)
            {
                this.AchievementsWereLoadedEvent(achievements);
            }

		}

        #endregion
    }
		
/// <summary>
/// One leaderboard row; its setters are private, so its values are fixed at construction.
/// </summary>
public class LeaderboardItem
{
	public int Score { get; private set; }
	public string FormattedScore  { get; private set; }
	public string PlayerDisplayName  { get; private set; }
	public bool IsLocalPlayer  { get; private set; }
	public int Rank { get; private set; }
	
	public LeaderboardItem(string playerDisplayName, int score, string formattedScore, bool isLocalPlayer, int rank)
	{
		this.Score = score;
		this.FormattedScore = formattedScore;
		// Removes every occurrence of the three characters in the pattern before storing the name;
		// a null name makes Regex.Replace throw.
		this.PlayerDisplayName = Regex.Replace(playerDisplayName, "[\u202A\u200E\u202C]", string.Empty);
		this.IsLocalPlayer = isLocalPlayer;
		this.Rank = rank;
	}
}

}
