/// <summary>
/// Holds the string identifiers for achievements and leaderboards as compile-time constants, so
/// game code refers to each one by name instead of repeating a literal. Because they are const,
/// their values are copied into any assembly that uses them, and that code must be recompiled after
/// a value changes.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// One of five coin achievements here: first coin, 100, 500, 1000 and 5000 coins earned.
    /// </summary>
    public const string achievement_1000_coins_earned   = "<ACHIEVEMENT_1000_COINS_EARNED_ID>";
    public const string achievement_full_axe_flying_distance    = "<ACHIEVEMENT_FULL_AXE_FLYING_DISTANCE_ID>";
    /// <summary>
    /// One of five kill-count achievements: first, 10, 25, 50 and 100 enemies killed; the
    /// flying-axe kill achievement is separate.
    /// </summary>
    public const string achievement_100_enemies_killed  = "<ACHIEVEMENT_100_ENEMIES_KILLED_ID>";
    public const string achievement_first_coin_earned   = "<ACHIEVEMENT_FIRST_COIN_EARNED_ID>";
    public const string achievement_10_enemies_killed   = "<ACHIEVEMENT_10_ENEMIES_KILLED_ID>";
    /// <summary>
    /// One of three leaderboards in this class, alongside survival waves and runner-mode maximum
    /// distance.
    /// </summary>
    public const string leaderboard_coins_earned_in_story_mode  = "<LEADERBOARD_COINS_EARNED_IN_STORY_MODE_ID>";
    /// <summary>
    /// One of ten distance achievements: 50, 100, 250, 500, 750, 1000, 1250, 1500, 2000 and 5000 m.
    /// </summary>
    public const string achievement_500m    = "<ACHIEVEMENT_500M_ID>";
    public const string leaderboard_survival_mode_waves = "<LEADERBOARD_SURVIVAL_MODE_WAVES_ID>";
    public const string leaderboard_max_distance_travelled_in_runner_mode   = "<LEADERBOARD_MAX_DISTANCE_TRAVELLED_IN_RUNNER_MODE_ID>";
    public const string achievement_gain_magic_power    = "<ACHIEVEMENT_GAIN_MAGIC_POWER_ID>";
    public const string achievement_25_enemies_killed   = "<ACHIEVEMENT_25_ENEMIES_KILLED_ID>";
    public const string achievement_survive_10_waves    = "<ACHIEVEMENT_SURVIVE_10_WAVES_ID>";
    public const string achievement_250m    = "<ACHIEVEMENT_250M_ID>";
    public const string achievement_full_flying_axe_speed   = "<ACHIEVEMENT_FULL_FLYING_AXE_SPEED_ID>";
    public const string achievement_1500m   = "<ACHIEVEMENT_1500M_ID>";
    public const string achievement_1000m   = "<ACHIEVEMENT_1000M_ID>";
    public const string achievement_5000_coins_earned   = "<ACHIEVEMENT_5000_COINS_EARNED_ID>";
    public const string achievement_2000m   = "<ACHIEVEMENT_2000M_ID>";
    public const string achievement_5000m   = "<ACHIEVEMENT_5000M_ID>";
    public const string achievement_50_enemies_killed   = "<ACHIEVEMENT_50_ENEMIES_KILLED_ID>";
    public const string achievement_1250m   = "<ACHIEVEMENT_1250M_ID>";
    public const string achievement_enemy_killed_with_flying_axe    = "<ACHIEVEMENT_ENEMY_KILLED_WITH_FLYING_AXE_ID>";
    public const string achievement_500_coins_earned    = "<ACHIEVEMENT_500_COINS_EARNED_ID>";
    public const string achievement_invisibility_used   = "<ACHIEVEMENT_INVISIBILITY_USED_ID>";
    public const string achievement_100_coins_earned    = "<ACHIEVEMENT_100_COINS_EARNED_ID>";
    public const string achievement_immortality_used    = "<ACHIEVEMENT_IMMORTALITY_USED_ID>";
    public const string achievement_50m = "<ACHIEVEMENT_50M_ID>";
    public const string achievement_750m    = "<ACHIEVEMENT_750M_ID>";
    public const string achievement_campaign_completed  = "<ACHIEVEMENT_CAMPAIGN_COMPLETED_ID>";
    public const string achievement_100m    = "<ACHIEVEMENT_100M_ID>";
    public const string achievement_first_enemy_killed  = "<ACHIEVEMENT_FIRST_ENEMY_KILLED_ID>";
}
