/*
 * Holds online game service data kept between submissions: the achievements last loaded and the
 * leaderboard scores still waiting to be sent, keyed by leaderboard ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NorbeDor
{
    [Serializable]
    public class GameCenterDynamicData
    {
        [SerializeField]
        private Achievement[] _lastLoadedAchievements;

        [SerializeField]
        private Dictionary<string, int> _nonSubmittedScores = new Dictionary<string, int>();
        public Dictionary<string, int> NonSubmittedScores
        {
            get { return _nonSubmittedScores; }
        }

        public Achievement[] LastLoadedAchievements
        {
          get { return _lastLoadedAchievements; }
          set { _lastLoadedAchievements = value; }
        }

        /// <summary>
        /// Overwrites any pending score for the same leaderboard, so only the latest one is kept,
        /// e.g. 120 then 90 leaves 90.
        /// </summary>
        public void AddNonSubmittedScore(string leaderboardID, int score)
        {
            _nonSubmittedScores[leaderboardID] = score;
        }

        /// <summary>
        /// Drops every pending score at once.
        /// </summary>
        public void ClearNonSubmittedScores()
        {
            _nonSubmittedScores.Clear();
        }
    }
}
