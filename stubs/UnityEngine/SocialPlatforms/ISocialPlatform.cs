// Stand-in for Unity's social API types (UnityEngine.SocialPlatforms): only the members the game calls.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();

        void ShowLeaderboardUI();
    }

    /// <summary>
    /// Unlike Unity's ILocalUser, which extends IUserProfile, this one extends no interface.
    /// </summary>
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }

    public interface ILeaderboard
    {
        IScore[] scores { get; }
    }
}
