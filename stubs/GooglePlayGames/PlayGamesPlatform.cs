// Stand-in for the Google Play Games sign-in and leaderboard service (not its code): sign-in
// succeeds for a local player; scores reported after sign-in are kept per leaderboard id for the run (the best
// wins); showing a leaderboard prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform s_instance = new PlayGamesPlatform();
        private readonly Dictionary<string, long> m_bestScores = new Dictionary<string, long>();
        private bool m_isAuthenticated;

        public static PlayGamesPlatform Instance
        {
            get { return s_instance; }
        }

        public void Authenticate(Action<bool> callback)
        {
            m_isAuthenticated = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return m_isAuthenticated;
        }

        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            if (m_isAuthenticated && (!m_bestScores.TryGetValue(leaderboardId, out long best) || score > best))
            {
                m_bestScores[leaderboardId] = score;
            }
            callback(m_isAuthenticated);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            m_bestScores.TryGetValue(leaderboardId, out long best);
            Debug.Log("[leaderboard " + leaderboardId + "] best " + best);
        }
    }
}
