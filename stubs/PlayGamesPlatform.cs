// Stands in for the Play Games sign-in service (GooglePlayGames.PlayGamesPlatform): sign-in always succeeds, reports are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private bool authenticated;
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Makes this the platform that Social's calls go to.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in succeeds here at once, with no account or network, unlike Play Games, which
            // can fail or be cancelled.
            authenticated = true;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            progress[achievementID] = progressDone;
            callback(true);
        }

        // A board keeps its best score.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best)
                scores[board] = score;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            foreach (var board in scores.Keys)
                ShowLeaderboardUI(board);
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            scores.TryGetValue(board, out best);
            // Logs the kept best score instead of opening the Play Games leaderboard screen.
            Debug.Log("Leaderboard " + board + ": " + best);
        }
    }
}
