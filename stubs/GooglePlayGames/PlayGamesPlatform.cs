// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): a local player who always signs in;
// achievements and each board's best score are kept in memory; the Show*UI calls print what they would show.
// Stand-in-only, for tests: Achievements, BestScores, ShownUI (read) and ResetForTests().
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly LocalPlayer player = new LocalPlayer();
        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private readonly List<string> shownUI = new List<string>();

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            Log("configured" + (configuration.IsRequestingEmail ? ", email requested" : ""));
        }

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform(new PlayGamesClientConfiguration.Builder().Build());
                }
                return instance;
            }
        }

        /// <summary>
        /// A second call keeps the instance there is (and its signed-in player).
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance != null)
            {
                Log("already initialized, the first configuration stays");
                return;
            }
            instance = new PlayGamesPlatform(configuration);
            Log("initialized");
        }

        /// <summary>
        /// Makes this platform the one Social forwards to.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated as Social.Active");
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return player; }
        }

        public bool IsAuthenticated()
        {
            return player.authenticated;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool done = false;
            if (!IsAuthenticated())
            {
                Log("not signed in, achievement " + achievementID + " not reported");
            }
            else
            {
                double before;
                if (!achievements.TryGetValue(achievementID, out before) || progress > before)
                {
                    achievements[achievementID] = progress;
                }
                Log("achievement " + achievementID + " at " + achievements[achievementID] + "%");
                done = true;
            }
            if (callback != null) callback(done);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool done = false;
            if (!IsAuthenticated())
            {
                Log("not signed in, score " + score + " for " + board + " not reported");
            }
            else
            {
                long best;
                // The higher score per board is always kept, whatever the board's ordering. Play
                // Games leaderboards can also be set so that a smaller score is better.
                if (!bestScores.TryGetValue(board, out best) || score > best)
                {
                    bestScores[board] = score;
                }
                Log("score " + score + " for " + board + ", best " + bestScores[board]);
                done = true;
            }
            if (callback != null) callback(done);
        }

        /// <summary>
        /// Answers the board's scores best first; the only player here is the local one, so a
        /// board holds at most its best score. Not signed in or nothing reported: no scores.
        /// </summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount,
            LeaderboardCollection collection, LeaderboardTimeSpan timeSpan,
            Action<LeaderboardScoreData> callback)
        {
            List<IScore> scores = new List<IScore>();
            long best;
            // start, collection and timeSpan are ignored, and rowCount is only tested for being
            // above zero. The Play Games plugin uses them to choose which page of which scores it
            // fetches.
            if (IsAuthenticated() && rowCount > 0 && bestScores.TryGetValue(leaderboardId, out best))
            {
                scores.Add(new Score(best));
            }
            Log("loaded " + scores.Count + " score(s) of " + leaderboardId);
            if (callback != null) callback(new LeaderboardScoreData(leaderboardId, scores.ToArray()));
        }

        public void ShowAchievementsUI()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, double> achievement in achievements)
            {
                lines.Add(achievement.Key + " " + achievement.Value + "%");
            }
            ShowUI("achievements", "achievements", lines, "none reported");
        }

        public void ShowLeaderboardUI()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, long> board in bestScores)
            {
                lines.Add(board.Key + " best " + board.Value);
            }
            ShowUI("leaderboards", "leaderboard", lines, "no scores");
        }

        private void ShowUI(string screen, string signedOutName, List<string> lines, string empty)
        {
            string text = !IsAuthenticated()
                ? "Play Games: not signed in, no " + signedOutName + " UI"
                : "Play Games " + screen + " UI: " + (lines.Count > 0 ? string.Join(", ", lines) : empty);
            shownUI.Add(text);
            Debug.Log(text);
        }

        // Stand-in-only: what tests read.
        public IReadOnlyDictionary<string, double> Achievements
        {
            get { return achievements; }
        }

        public IReadOnlyDictionary<string, long> BestScores
        {
            get { return bestScores; }
        }

        public IReadOnlyList<string> ShownUI
        {
            get { return shownUI; }
        }

        // Stand-in-only: a test starts from no instance, no active platform and DebugLogEnabled off.
        public static void ResetForTests()
        {
            instance = null;
            Social.Active = null;
            DebugLogEnabled = false;
        }

        private static void Log(string message)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("[Play Games] " + message);
            }
        }

        private class LocalPlayer : ILocalUser
        {
            public bool authenticated;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Log("signed in the local player");
                if (callback != null) callback(true);
            }
        }

        private class Score : IScore
        {
            private readonly long score;

            public Score(long score)
            {
                this.score = score;
            }

            public long value
            {
                get { return score; }
            }
        }
    }
}
