// Stand-in for the Google Play Games plug-in's PlayGamesPlatform: a sign-in service whose local
// player signs in as the machine's user; it keeps the best score per leaderboard and the highest
// progress per achievement, and its two Show...UI calls print them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance { get; private set; }

        static PlayGamesPlatform()
        {
            // A fresh start of the engine (Engine.Reset) starts a fresh platform too.
            Engine.resetting += () =>
            {
                Instance = null;
                DebugLogEnabled = false;
            };
        }

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            Scores = new ReadOnlyDictionary<string, long>(scores);
            Progress = new ReadOnlyDictionary<string, double>(progress);
        }

        public PlayGamesClientConfiguration configuration { get; private set; }

        // The best score kept per leaderboard id.
        public IReadOnlyDictionary<string, long> Scores { get; private set; }

        // The highest progress kept per achievement id.
        public IReadOnlyDictionary<string, double> Progress { get; private set; }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
            {
                InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            }

            Social.Active = Instance;
            Log("activated");
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // The score is kept here, and the callback answers before the call returns. The
            // plug-in sends the score to the Play Games server and answers when it replies.
            bool done = user.authenticated;
            if (done) KeepHighest(scores, board, score);
            Log("score " + score + " for " + board + (done ? " reported" : " not reported: not signed in"));
            Answer(callback, done);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            bool done = user.authenticated;
            if (done) KeepHighest(progress, achievementID, value);
            Log("progress " + value + " for " + achievementID + (done ? " reported" : " not reported: not signed in"));
            Answer(callback, done);
        }

        public void ShowLeaderboardUI()
        {
            // In this stub this only logs the kept scores. The plug-in opens its leaderboard
            // screen.
            if (scores.Count == 0)
            {
                Debug.Log("Leaderboards: no scores");
            }

            foreach (KeyValuePair<string, long> entry in scores)
            {
                Debug.Log("Leaderboard " + entry.Key + ": " + entry.Value);
            }
        }

        public void ShowAchievementsUI()
        {
            if (progress.Count == 0)
            {
                Debug.Log("Achievements: no progress");
            }

            foreach (KeyValuePair<string, double> entry in progress)
            {
                Debug.Log("Achievement " + entry.Key + ": " + entry.Value + "%");
            }
        }

        private static void KeepHighest<T>(Dictionary<string, T> kept, string id, T value) where T : IComparable<T>
        {
            T highest;
            if (!kept.TryGetValue(id, out highest) || value.CompareTo(highest) > 0)
            {
                kept[id] = value;
            }
        }

        private static void Answer(Action<bool> callback, bool success)
        {
            if (callback != null)
            {
                callback(success);
            }
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("PlayGames: " + message);
            }
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string userName { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                // Sign-in always succeeds at once, as the machine's user, in this stub. The
                // plug-in runs the Google sign-in, which can fail.
                authenticated = true;
                userName = Environment.UserName;
                Log("signed in as " + userName);
                Answer(callback, true);
            }
        }
    }
}
