/*
 * Runs the in-game pause menu on a Canvas attached to the same GameObject. Start resolves the
 * scene manager, tints the background by theme, writes the labels in the current language, hides
 * the canvas, and shows the cheat button if the stored cheat flag is 1. Pausing sets
 * Time.timeScale to 0 and shows the canvas. Resume, respawn and main menu put the time scale back
 * to 1. Every one of these changes is broadcast through SystemEventsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{
    /// <summary>
    /// Taken from this GameObject in Start. showAll switches only its enabled flag, so child
    /// objects stay active while the menu is hidden.
    /// </summary>
    private Canvas pauseCanvas;

    // BUTTONS
    public GameObject background;
    public GameObject cheatButton;

    // scene manager
    private ISceneManager sceneManager;

    // UI elements
    public Text gamePausedLabel;
    public Text menuButtonLabel;
    public Text resumeButtonLabel;
    public Text respawnButtonLabel;

    // Use this for initialization
    void Start()
    {
        pauseCanvas = GetComponent<Canvas>();

        GameObject sceneManagerObject = GameObject.Find("SCENE_MANAGER");
        // The scene needs an active object named SCENE_MANAGER with an ISceneManager component,
        // because GameObject.Find returns null when none exists and the cast result is used at
        // once.
        sceneManager = (ISceneManager) sceneManagerObject.GetComponent(typeof(ISceneManager));

        // updateColor reads the theme from sceneManager, so it has to run after the lookup above.
        updateColor();
        updateTextByLanguage();

        showAll(false);

        // PlayerPrefs.GetInt returns 0 for a missing key. The button is only ever switched on
        // here, so for any other value it keeps its scene state.
        if (PlayerPrefs.GetInt(UserDataManager.KEY_CHEAT) == 1)
        {
            cheatButton.SetActive(true);
        }
    }

    private void updateColor()
    {
        background.GetComponent<Image>().color = getColorFromTheme();
    }

    /// <summary>
    /// Maps the scene theme to a colour held by the GameDataManager singleton. A theme outside the
    /// four cases falls back to orange.
    /// </summary>
    public Color getColorFromTheme()
    {
        Enums.BackgroundTheme theme = sceneManager.getThemeColor();

        switch (theme)
        {
            case Enums.BackgroundTheme.Orange:
                return GameDataManager.getInstance().orangeColor;

            case Enums.BackgroundTheme.Blue:
                return GameDataManager.getInstance().blueColor;

            case Enums.BackgroundTheme.Red:
                return GameDataManager.getInstance().redColor;

            case Enums.BackgroundTheme.Green:
                return GameDataManager.getInstance().greenColor;
        }

        return GameDataManager.getInstance().orangeColor;
    }

    // ---- Other methods ----

    private void showAll(bool visible)
    {
        pauseCanvas.enabled = visible;
    }

    private void updateTextByLanguage()
    {
        Enums.Language actualLanguage = GameDataManager.getInstance().getActualLanguage();
        Font actualFont = GameDataManager.getInstance().getActualFont();

        // For a language not listed, the labels keep their scene text, but the font below is still
        // applied.
        switch (actualLanguage)
        {
            case Enums.Language.ENG:
                gamePausedLabel.text = "Game paused";
                resumeButtonLabel.text = "Resume";
                menuButtonLabel.text = "Menu";
                break;

            case Enums.Language.SK:
                gamePausedLabel.text = "Hra pozastavená";
                resumeButtonLabel.text = "Pokračovať";
                menuButtonLabel.text = "Menu";
                break;

            case Enums.Language.PL:
                gamePausedLabel.text = "Gra wstrzymana";
                resumeButtonLabel.text = "Wznowić";
                menuButtonLabel.text = "Menu";
                break;
        }

        gamePausedLabel.font = actualFont;
        menuButtonLabel.font = actualFont;
        resumeButtonLabel.font = actualFont;
        // The respawn label gets only the font. Its text is whatever the scene holds.
        respawnButtonLabel.font = actualFont;
    }

    // ---- Button click events ----

    public void pauseClicked()
    {
        // Time.timeScale is global, so scaled time stops until one of the handlers below sets it
        // back to 1.
        Time.timeScale = 0;
        showAll(true);
        SystemEventsManager.FireGamePausedEvent(true);
    }

    public void RespawnClicked()
    {
        // The respawn event fires while the time scale is still 0. ResumeClicked then hides the
        // menu and restores time.
        GUIEventsManager.FireRespawnEvent();
        ResumeClicked();
    }

    public void ResumeClicked()
    {
        showAll(false);
        Time.timeScale = 1;
        SystemEventsManager.FireGamePausedEvent(false);
    }

    private void addPlayingTime()
    {
        if (GameManager.getInstance().getGameState() == Enums.GameState.CAMPAIGN)
        {
            // Seconds since the level loaded, divided into minutes as a float. For example, 90 s
            // gives 1.5.
            float playingMinutes = Time.timeSinceLevelLoad / 60;
            Debug.Log("Playing minutes added: " + playingMinutes);
            // Uses the stored selected level index, which is 0 if the key was never set.
            int levelIndex = PlayerPrefs.GetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX);
            UserDataManager.getInstance().AddPlayingMinutesInLevel(levelIndex, playingMinutes);
        }
    }

    public void MainMenuClicked()
    {
        // Restored before loading, because the time scale carries over into the next scene.
        Time.timeScale = 1;
        // Runs before LoadScene, while timeSinceLevelLoad still measures the level being left.
        addPlayingTime();
        SystemEventsManager.FireGamePausedEvent(false);
        GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, true);
    }

    public void LevelCompltedCheat()
    {
        // Fires the level-completed event directly, without any gameplay check.
        GamePlayEventsManager.FireLevelCompletedEvent();
    }
}
