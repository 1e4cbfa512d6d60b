/*
 * Holds string identifiers for achievements and leaderboards. On builds other than Android,
 * GameDataManager.onLevelCompleted passes the coin ones to Social.ReportProgress and
 * Social.ReportScore; Android builds use GPGSIds instead. The class is a MonoBehaviour but has
 * only constants, so callers read its members statically and never need an instance.
 */
using UnityEngine;



public class GameCenterManager : MonoBehaviour {

    /// <summary>
    /// The services match these IDs by their string values, not by the constant names.
    /// </summary>
    public const string achievement_1000_coins_earned = "achievement_1000_coins_earned";
    public const string achievement_full_axe_flying_distance = "achievement_full_axe_flying_distance";
    public const string achievement_100_enemies_killed = "achievement_100_enemies_killed";
    /// <summary>
    /// The value is "first_coin_earned", without the prefix the other achievement values carry, so
    /// that exact string is what gets reported.
    /// </summary>
    public const string achievement_first_coin_earned = "first_coin_earned";
    public const string achievement_10_enemies_killed = "achievement_10_enemies_killed"; 

    /// <summary>
    /// GameDataManager reports coinsTotalDevice, the coins collected over all levels, as the score
    /// for this board, but only when the player is authenticated.
    /// </summary>
    public const string leaderboard_coins_earned_in_story_mode = "coins_story_mode";
    public const string achievement_500m = "achievement_500m";
    public const string leaderboard_max_distance_travelled_in_runner_mode = "max_distance_travelled";
    public const string leaderboard_survival_mode = "Survival_Mode_Waves";


    public const string achievement_gain_magic_power = "achievement_gain_magic_power";
    public const string achievement_25_enemies_killed = "achievement_25_enemies_killed"; 
    public const string achievement_250m = "achievement_250m";
    public const string achievement_full_flying_axe_speed = "achievement_full_flying_axe_speed";
    public const string achievement_1500m = "achievement_1500m";
    public const string achievement_1000m = "achievement_1000m";
    /// <summary>
    /// The coin achievements are each reported at 100% once coinsTotalDevice reaches the threshold:
    /// more than 0, then 100, 500, 1000 and 5000.
    /// </summary>
    public const string achievement_5000_coins_earned = "achievement_5000_coins_earned";
    public const string achievement_2000m = "achievement_2000m";
    public const string achievement_5000m = "achievement_5000m";
    public const string achievement_50_enemies_killed = "achievement_50_enemies_killed";
    public const string achievement_1250m = "achievement_1250m";
    public const string achievement_enemy_killed_with_flying_axe = "achievement_enemy_killed_with_flying_axe";
    public const string achievement_500_coins_earned = "achievement_500_coins_earned";
    public const string achievement_invisibility_used = "achievement_invisibility_used";
    public const string achievement_100_coins_earned = "achievement_100_coins_earned";
    public const string achievement_immortality_used = "achievement_immortality_used";
    public const string achievement_50m = "achievement_50m";
    public const string achievement_750m = "achievement_750m";
    public const string achievement_campaign_completed = "achievement_campaign_completed";
    public const string achievement_100m = "achievement_100m";
    public const string achievement_first_enemy_killed = "achievement_first_enemy_killed";
}
