/*
 * Scene controller for a test level. On Start it resets the time scale to normal speed, sets the
 * game state to testing and applies the level color. It then serves the checkpoint, coin target
 * and theme set in the inspector through ISceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestScene : MonoBehaviour, ISceneManager
{
    public CheckpointGillotine initialScene;
    public Enums.BackgroundTheme levelColor;
    public int minEarnedCoinsFor5Stars = 100;

    void Start()
    {
        Time.timeScale = 1;
        GameManager.getInstance().setGameState(Enums.GameState.TESTING);
        GameDataManager.getInstance().setActualColor(levelColor);
    }

    public int getMinEarnedCoinsFor5Stars()
    {
        return minEarnedCoinsFor5Stars;
    }

    public Enums.BackgroundTheme getThemeColor()
    {
        return this.levelColor;
    }

    public CheckpointGillotine getInitialCheckpoint()
    {
        return this.initialScene;
    }
}
