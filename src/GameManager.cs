/*
 * Keeps game-wide state across scene loads in one persistent object: the game state, the scene
 * queued for the loading scene, the active checkpoint, the cutscene to show, and the pause and
 * visual-effects flags. Callers reach it through getInstance, which creates it from the
 * GameManager prefab in Resources on first use. Scene switches store their target in
 * sceneToLoadStr and then open LoadingScene or CharacterScene, and getSceneNameToLoad and
 * RestartLevel read that target back. SystemEventsManager.onGamePaused feeds the pause flag.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

    private static GameManager instance = null;
    /// <summary>
    /// This defaults to the main menu, so a RestartLevel call before any target is set loads
    /// MainMenuScene.
    /// </summary>
    private string sceneToLoadStr = Enums.SceneName.MainMenuScene.ToString();

    private Enums.GameState gameState;

    private CutsceneData cutsceneToShow;

    private CheckpointGillotine actualCheckpoint;

    private bool useEffects = true;

    private bool gamePaused;
    /// <summary>
    /// This flag is an instance field, so the guard in Awake works per object, not per process.
    /// </summary>
    private bool googlePlayInitialized;

    private bool infiniteRunnerLoaded;
    private bool campaignLoaded;

    public bool initAuthenticationTry;

    // Use this for initialization
    void Awake()
    {
        //if GameManager is not only one
        if (instance && instance.GetInstanceID() != GetInstanceID())
        {
            // A duplicate is destroyed and goes no further, so it neither initializes play games
            // nor counts a launch.
            DestroyImmediate(gameObject);
            return;
        }

        if (!googlePlayInitialized)
        {
            googlePlayInitialized = true;
            // InitializeInstance must run before Activate. Activate makes Play Games the platform
            // behind Social, which the achievement and leaderboard calls depend on.
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().RequestEmail().Build();
            GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
            GooglePlayGames.PlayGamesPlatform.Activate();
            // Enable debugging output (recommended)
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

            // Counts app launches; it runs once, for the GameManager that stays.
            int appStartedTimes = PlayerPrefs.GetInt(UserDataManager.KEY_GAME_STARTED_COUNT); 
            appStartedTimes++;
            PlayerPrefs.SetInt(UserDataManager.KEY_GAME_STARTED_COUNT, appStartedTimes);
        }

        // This keeps the manager and its stored state alive when scenes change.
        DontDestroyOnLoad(gameObject);
    }
	
    public static GameManager getInstance()
    {
        if (instance == null)
        {
            GameObject newGO = Instantiate(Resources.Load("GameManager")) as GameObject;
            // The instance is assigned only here, after Instantiate returns, so the new object's
            // Awake runs while instance is still null.
            instance = newGO.GetComponent<GameManager>();
        }
        return instance;

    }

    void OnEnable()
    {
        // Each subscription has a matching removal in OnDisable, so the static events stop calling
        // this object once it is disabled.
        SystemEventsManager.onGamePaused += setGamePaused;

        GamePlayEventsManager.onPlayerKilled += onPlayerDeath;
        GamePlayEventsManager.onNoMoreLifes += onNoMoreLifes;
    }

    void OnDisable()
    {
        SystemEventsManager.onGamePaused -= setGamePaused;

        GamePlayEventsManager.onPlayerKilled -= onPlayerDeath;
        GamePlayEventsManager.onNoMoreLifes -= onNoMoreLifes;
    }

    private void onNoMoreLifes()
    {
    }

    private void setGamePaused(bool gamePaused)
    {
        this.gamePaused = gamePaused;
    }

    public void setSceneToLoad(Enums.SceneName sceneToLoad)
    {
        this.sceneToLoadStr = sceneToLoad.ToString();
    }

    /// <summary>
    /// This private overload takes raw names such as "Level3", which are built at runtime rather
    /// than taken from the enum.
    /// </summary>
    private void setSceneToLoad(string sceneToLoad)
    {
        this.sceneToLoadStr = sceneToLoad;
    }

    private IEnumerator delayForRestart()
    {
        // WaitForSeconds counts scaled time, so the delay does not advance while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(2);
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoadStr);
    }

    public void RestartLevel()
    {
        // This loads the last stored target directly, skipping the loading scene, for example
        // "Level3" after LoadCampaignLevel(2, ...).
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToLoadStr);
    }

    public void setNewCheckpoint(CheckpointGillotine newCheckpoint)
    {
        actualCheckpoint = newCheckpoint;
    }

    public CheckpointGillotine getActualCheckpoint()
    {
        return this.actualCheckpoint;
    }

    public bool getUseEffects()
    {
        return this.useEffects;
    }

    public void setUseVisualEffects(bool useEffects)
    {
        this.useEffects = useEffects;
    }

    public Enums.GameState getGameState()
    {
        return gameState;
    }

    public void setGameState(Enums.GameState gameState)
    {
        this.gameState = gameState;
    }

    public string getSceneNameToLoad()
    {
        return sceneToLoadStr;
    }

    public void LoadActualCampaignLevel(bool characterCustomizationBefore)
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so a fresh install starts at
        // Level1.
        int actualLevel = PlayerPrefs.GetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX);
        LoadCampaignLevel(actualLevel, characterCustomizationBefore);
    }

    public void LoadCampaignLevel(int levelIndex, bool characterCustomizationBefore)
    {
        SoundManager.getInstance().StopLoopSound();
        
        // Level indexes start at zero and scene names at one: index 2 gives "Level3".
        string sceneName = "Level" + (levelIndex + 1); 
        setSceneToLoad(sceneName);

        bool magicPowerGained = PlayerPrefs.GetInt(UserDataManager.KEY_GAINED_MAGIC_POWER) == 1;
        // The target is stored before either scene loads. CharacterScene is shown only when
        // customization is requested and the magic power flag equals 1; every other case goes to
        // LoadingScene.
        if (characterCustomizationBefore && magicPowerGained)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Enums.SceneName.CharacterScene.ToString());
        } else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Enums.SceneName.LoadingScene.ToString());
        }
    }

    public void LoadScene(Enums.SceneName sceneName, bool useLoadingSceneBefore)
    {
        SoundManager.getInstance().StopLoopSound();

        if (useLoadingSceneBefore)
        {
            setSceneToLoad(sceneName);
            UnityEngine.SceneManagement.SceneManager.LoadScene(Enums.SceneName.LoadingScene.ToString());
        }
        else
        {
            // On this branch sceneToLoadStr is not updated, so RestartLevel still returns to the
            // previous target.
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName.ToString());
        }
    }

    public CutsceneData getCutsceneDataToShow()
    {
        return cutsceneToShow;
    }

    public void setCutsceneDataToShow(CutsceneData cutsceneData)
    {
        this.cutsceneToShow = cutsceneData;
    }

    public void onPlayerDeath()
    {
        switch (gameState)
        {
            case Enums.GameState.MENU:
                break;
            case Enums.GameState.TESTING:
                break;
            case Enums.GameState.INFINITE_RUNNER:
                break;
            case Enums.GameState.CAMPAIGN:
                break;
        }
    }

    //----------------------------GETTERS------------------------------------------
    public bool isGamePaused()
    {
        return gamePaused; 
    }

    public Enums.SceneName getRandomSurvivalScene()
    {
        // The integer Random.Range excludes its upper bound, so i is 0 to 4 and each of the five
        // survival scenes is equally likely.
        int i = Random.Range(0, 5);
        Enums.SceneName nameToReturn = Enums.SceneName.Survival_1;
        switch (i)
        {
            case 0:
                nameToReturn = Enums.SceneName.Survival_1;
                break;
            case 1:
                nameToReturn = Enums.SceneName.Survival_2;
                break;
            case 2:
                nameToReturn = Enums.SceneName.Survival_3;
                break;
            case 3:
                nameToReturn = Enums.SceneName.Survival_4;
                break;
            case 4:
                nameToReturn = Enums.SceneName.Survival_5;
                break;
        }
        return nameToReturn;
    }
}
