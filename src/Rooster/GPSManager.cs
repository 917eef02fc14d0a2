/*
 * Wraps Google Play Games services for a Unity scene. On Start it activates the platform when
 * IsActive is set, and may sign the player in at once. It also offers calls to sign in, show
 * leaderboards, report scores and unlock achievements. Score and achievement reports return early
 * unless the player is already signed in, so a sign-in must have succeeded first. The easy, medium
 * and hard helpers map to the first three entries of LeaderBoards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

namespace Rooster
{
    public class GPSManager : SingletonGame<GPSManager>
    {
        /// <summary>
        /// Active GPS features
        /// </summary>
        public bool IsActive = false;
        /// <summary>
        /// Authenticate now if want to use some features
        /// </summary>
        public bool AuthenticateNow = false;
        /// <summary>
        /// Leaderboard ids that the helpers use by position: index 0 is easy, 1 is medium and 2 is
        /// hard. The list needs at least three entries, or those helpers throw on the index.
        /// </summary>
        public List<string> LeaderBoards;
        static private Action<bool> mp = null;
        void Start()
        {
            if (IsActive == true)
            {
                PlayGamesPlatform.Activate();
                // Sign-in here runs only when AuthenticateNow is set and the player is not already
                // signed in, and it has no follow-up action.
                if (AuthenticateNow && PlayGamesPlatform.Instance.IsAuthenticated() == false)
                {
                    Authenticate(null);
                }
            }
        }

        #region Setup & Authenticate
        public void Authenticate(Action callback)
        {
            Social.localUser.Authenticate(
                (bool success) =>
                {
                    // The callback runs only on success; a failed sign-in ends silently, so the
                    // caller is never told about it.
                    if (success)
                    {
                        if (callback != null)
                        {
                            callback();
                        }
                    }
                }
                );
        }
        #endregion

        #region Social Api

        public void AuthenticateAndShowLeaderBoard()
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated() == false)
            {
                // When the player is not signed in, the board list opens only after a successful
                // sign-in.
                Authenticate(ShowAllLeaderBoard);
            }
            else
            {
                ShowAllLeaderBoard();
            }
        }

        public void ShowLeaderBoard(string leaderBoard)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoard);
        }
        public void ShowAllLeaderBoard()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }

        public void UnLockAchievement(string achievement, Action callBackSuccess)
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated() == false)
            {
                return;
            }
            // activate the Play Games platform
            PlayGamesPlatform.Activate();
            // Progress 100 marks the achievement as fully unlocked; callBackSuccess runs only when
            // the report succeeds.
            Social.ReportProgress(achievement, 100f, (bool success) =>
            {
                if (success)
                {
                    if (callBackSuccess != null)
                    {
                        callBackSuccess();
                    }
                }
            });
        }

        public void PutScore(int score, string leaderBoard)
        {
            if (PlayGamesPlatform.Instance.IsAuthenticated() == false)
            {
                return;
            }
            // activate the Play Games platform
            PlayGamesPlatform.Activate();
            Social.ReportScore(score, leaderBoard, (bool success) =>
            {
            });
        }
        #endregion

        #region helper

        public void ShowLeaderBoardEasy()
        {
            ShowLeaderBoard(LeaderBoards[0]);
        }
        public void ShowLeaderBoardMedium()
        {
            ShowLeaderBoard(LeaderBoards[1]);
        }
        public void ShowLeaderBoardHard()
        {
            ShowLeaderBoard(LeaderBoards[2]);
        }

        public void PutScoreLeaderEasy(int score)
        {
            PutScore(score, LeaderBoards[0]);
        }
        public void PutScoreLeaderMedium(int score)
        {
            PutScore(score, LeaderBoards[1]);
        }
        public void PutScoreLeaderHard(int score)
        {
            PutScore(score, LeaderBoards[2]);
        }
        #endregion
    }
}
