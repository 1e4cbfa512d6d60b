// Stand-in for the Google Play Games plugin's leaderboard answer (GooglePlayGames.BasicApi.LeaderboardScoreData).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class LeaderboardScoreData
    {
        private readonly string id;
        private readonly IScore[] scores;

        internal LeaderboardScoreData(string id, IScore[] scores)
        {
            this.id = id;
            this.scores = scores;
        }

        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// True only when the board answered with at least one score.
        /// </summary>
        public bool Valid
        {
            get { return scores.Length > 0; }
        }

        /// <summary>
        /// Best first.
        /// </summary>
        public IScore[] Scores
        {
            get { return scores; }
        }
    }
}
