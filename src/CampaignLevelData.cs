/*
 * Holds the settings of one campaign level and applies them when the scene starts. Start sets time
 * back to normal speed, puts the game into the campaign state, passes the level's theme color to
 * the data manager and reports a level start to analytics. The getters return the values set in
 * the inspector.
 */
using UnityEngine;

using EZ.UI.Dialogs;

public class CampaignLevelData : MonoBehaviour, ISceneManager {
    public CheckpointGillotine initialCheckpoint;
    public Enums.BackgroundTheme levelColor;
    public int minEarnedCoinsFor5Stars = 100;

    void Start () {
        // Time.timeScale is static and stays the same across scene loads, so a value left by an
        // earlier scene (for example 0) would otherwise freeze this level.
        Time.timeScale = 1;

        GameManager.getInstance().setGameState(Enums.GameState.CAMPAIGN);
        GameDataManager.getInstance().setActualColor(levelColor);

        MyAnalytics.LevelStarted();
    }

    public int getMinEarnedCoinsFor5Stars()
    {
        return minEarnedCoinsFor5Stars;
    }

    public Enums.BackgroundTheme getThemeColor()
    {
        return levelColor;
    }

    public CheckpointGillotine getInitialCheckpoint()
    {
        return initialCheckpoint;
    }
}
