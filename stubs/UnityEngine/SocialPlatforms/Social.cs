// Stand-in for Unity's UnityEngine.Social: forwards every call to Social.Active (set by PlayGamesPlatform.Activate).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// This stub forwards only the calls below, while Unity's Social also loads scores, users and
    /// achievements and creates leaderboards.
    /// </summary>
    public static class Social
    {
        private static ISocialPlatform active;

        /// <summary>
        /// The platform the calls go to. Until one is activated, sign-in and reports fail.
        /// </summary>
        public static ISocialPlatform Active
        {
            get
            {
                if (active == null)
                {
                    // Unity picks a built-in platform when none is set, but this stub falls back
                    // to NoPlatform, which fails every sign-in and report, even after Active is
                    // set to null.
                    active = NoPlatform.instance;
                }
                return active;
            }
            set { active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        // What Social answers before any platform is activated: nothing succeeds.
        private class NoPlatform : ISocialPlatform, ILocalUser
        {
            public static readonly NoPlatform instance = new NoPlatform();

            public ILocalUser localUser { get { return this; } }

            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: no platform active, sign-in fails");
                if (callback != null) callback(false);
            }

            public void ReportProgress(string achievementID, double progress, Action<bool> callback)
            {
                Debug.Log("Social: no platform active, achievement " + achievementID + " not reported");
                if (callback != null) callback(false);
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                Debug.Log("Social: no platform active, score " + score + " for " + board + " not reported");
                if (callback != null) callback(false);
            }

            public void ShowAchievementsUI()
            {
                Debug.Log("Social: no platform active, no achievements UI");
            }

            public void ShowLeaderboardUI()
            {
                Debug.Log("Social: no platform active, no leaderboard UI");
            }
        }
    }
}
