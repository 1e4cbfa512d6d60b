/// <summary>
/// Enumerations shared by the game scripts.
/// </summary>
namespace Enums
{
    /// <summary>
    /// Values run from 0 without gaps: MainMenu cycles languages by int, and the names are stored in
    /// PlayerPrefs.
    /// </summary>
    public enum Language
    {
        ENG,
        SK,
        PL
    }

    public enum BackgroundTheme
    {
        Orange,
        Blue,
        Red,
        Green
    }

    public enum GameState
    {
        MENU,
        TESTING,
        CAMPAIGN,
        INFINITE_RUNNER,
        SURVIVAL
    }

    /// <summary>
    /// Each name is the name of a scene in the build, loaded with ToString().
    /// </summary>
    public enum SceneName
    {
        MainMenuScene,
        LoadingScene,
        LevelSelectionScene,
        CharacterScene,
        CutsceneScene,
        RunnerScene,
        Survival_1,
        Survival_2,
        Survival_3,
        Survival_4,
        Survival_5
    }

    /// <summary>
    /// The names build the PlayerPrefs keys of the skill points.
    /// </summary>
    public enum Skill
    {
        LIFES_COUNT,
        JUMP_POWER,
        AXE_SPEED,
        AXE_DISTANCE,
        MAGIC_DURATION,
        IMMORTALITY,
        INVISIBILITY
    }

    public enum Counters
    {
        RUNNER_COINS,
        RUNNER_DISTANCE
    }

    public enum RunnerObstacleDifficulty
    {
        Empty,
        Decoration,
        Easy,
        Meduim,
        Hard
    }
}
