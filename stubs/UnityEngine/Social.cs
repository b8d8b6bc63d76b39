// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the static
// calls hand on to the active social platform, which a plug-in such as Google Play Games sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static Social()
        {
            Engine.resetting += () => Active = null;
        }

        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Platform().localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Platform().ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Platform().ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Platform().ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Platform().ShowLeaderboardUI();
        }

        private static ISocialPlatform Platform()
        {
            if (Active == null)
            {
                // With no platform set, every call throws here. Unity's Social.Active is never
                // null, because it falls back to a default platform.
                throw new InvalidOperationException("No social platform is active");
            }

            return Active;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        string userName { get; }

        void Authenticate(Action<bool> callback);
    }
}
