using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameDataManager : MonoBehaviour {

    public static readonly int LIFE_COST = 50;
    private readonly int EXP_POINT_COST = 100;

    public Font normalFont;
    public Font slovakFont;

    private static GameDataManager instance = null;

    public int survivalWaveIndex;
    public Enums.SceneName survivalSceneForRestart;

    private int lifesLeft;
    private int coinsTotalDevice;
    private int coinsTotal;
    private int coinsEarnedInLevel;

    public Skill skill_magic_duration;
    public Skill skill_lifes_count;
    public Skill skill_axe_distance;
    public Skill skill_axe_speed;
    public Skill skill_invisibility;
    public Skill skill_immortality;
    public Skill skill_jump_power;

    public Color blueColor;
    public Color redColor;
    public Color orangeColor;
    public Color greenColor;

    public Color actualColor;
    public Color usableObjectColor;

    private Enums.BackgroundTheme actualColorTheme;
    private Enums.Language actualLanguage;
    private Font actualFont;

    private int enemiesKilledInCampaign;
    private int enemiesKilledInRunner;

    private int playingTimeSeconds;

    private string id; 


    // Use this for initialization
    void Awake()
    {
        //if GameDataManager is not only one
        if (instance && instance.GetInstanceID() != GetInstanceID())
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public static GameDataManager getInstance()
    {
        if (instance == null)
        {
            GameObject newGO = Instantiate(Resources.Load("GameDataManager")) as GameObject;
            instance = newGO.GetComponent<GameDataManager>();
        }
        return instance;

    }

    void Start () {
        LoadData();
        

    }

    void OnEnable()
    {
        GUIEventsManager.onSkillIncremented += onSkillIncremented;
        GUIEventsManager.onSkillDecremented += onSkillDecremented;
        GUIEventsManager.onLifeBought += onLifeBought;
        GUIEventsManager.onAddWatched += onAddWatched;
        GUIEventsManager.onLanguageChanged += onLanguageChanged;

        GamePlayEventsManager.onCheckpointReached += onCheckpointReached;
        GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
        GamePlayEventsManager.onGoldPickup += onGoldPickup;
        GamePlayEventsManager.onLevelCompleted += onLevelCompleted;

        Debug.LogWarning("onLanguageChanged +");

    }

    void OnDisable()
    {
        GUIEventsManager.onSkillIncremented -= onSkillIncremented;
        GUIEventsManager.onSkillDecremented -= onSkillDecremented;
        GUIEventsManager.onLifeBought -= onLifeBought;
        GUIEventsManager.onAddWatched -= onAddWatched;
        GUIEventsManager.onLanguageChanged -= onLanguageChanged;

        GamePlayEventsManager.onCheckpointReached -= onCheckpointReached;
        GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
        GamePlayEventsManager.onGoldPickup -= onGoldPickup;
        GamePlayEventsManager.onLevelCompleted -= onLevelCompleted;

    }

    private void onLifeBought()
    {
        lifesLeft = 1;
        coinsTotal -= LIFE_COST;
        UserDataManager.getInstance().setTotalCoins(coinsTotal);
    }

    private void onLanguageChanged(Enums.Language language)
    {
        actualLanguage = language;
        switch (language)
        {
            case Enums.Language.ENG:
                actualFont = normalFont;
                break;
            case Enums.Language.SK:
                actualFont = slovakFont;
                break;
            case Enums.Language.PL:
                actualFont = slovakFont;
                break;
        }


    }

    private void onAddWatched()
    {
        lifesLeft = 1;
    }

    private void LoadData()
    {
        skill_magic_duration.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.MAGIC_DURATION));
        skill_lifes_count.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.LIFES_COUNT));
        skill_axe_distance.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.AXE_DISTANCE));
        skill_axe_speed.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.AXE_SPEED));
        skill_invisibility.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.INVISIBILITY));
        skill_immortality.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.IMMORTALITY));
        skill_jump_power.SetActualPoints(UserDataManager.getInstance().getSkillPoints(Enums.Skill.JUMP_POWER));

        coinsTotal = UserDataManager.getInstance().getTotalCoins();
        coinsTotalDevice = UserDataManager.getInstance().getTotalDeviceCoins();
        resetLifesLeftOnLevelStart();
    }

    private void onGoldPickup()
    {
        coinsEarnedInLevel++;
    }

    private void onCheckpointReached()
    {
        lifesLeft++;

    }

    private void onPlayerKilled()
    {
        lifesLeft--;
        if (GameManager.getInstance().getGameState() == Enums.GameState.CAMPAIGN)
        {
            int playedLevelIndex = PlayerPrefs.GetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX);
            UserDataManager.getInstance().IncremenetLevelDeaths(playedLevelIndex);
        }

        if (lifesLeft < 0)
        {
            GamePlayEventsManager.FireNoMoreLifesEvent();
        }
        
    }

    private void onSkillIncremented(Enums.Skill skillType)
    {
        Skill skill = getSkillByType(skillType);

        int coisUsed = 0;
        int xpCost = skill.incrementCost;
        int totalAvailableXP = PlayerPrefs.GetInt(UserDataManager.KEY_AVAILABLE_XP);

        Debug.Log("Need: " + xpCost);

        if (totalAvailableXP >= xpCost)
        {
            Debug.Log("use only XP points");
            PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, totalAvailableXP - xpCost);
        } else
        {
            Debug.Log("not enough XP points, use also coins");
            xpCost = xpCost - totalAvailableXP;
            PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, 0);

            coisUsed = EXP_POINT_COST * xpCost;
            Debug.Log("coisUsed: " + coisUsed);

        }

        coinsTotal = UserDataManager.getInstance().getTotalCoins() - coisUsed;
        Debug.Log("GDM newTotalCoins: " + coinsTotal);
        UserDataManager.getInstance().setTotalCoins(coinsTotal);
        skill.IncrementPoints();
        
    }

    private void onSkillDecremented(Enums.Skill skillType)
    {
        Skill skill = getSkillByType(skillType);
        int xpCost = skill.incrementCost;
        int totalAvailableXP = PlayerPrefs.GetInt(UserDataManager.KEY_AVAILABLE_XP) + xpCost;
        PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, totalAvailableXP);
        skill.DecrementPoints();

    }

    private Skill getSkillByType(Enums.Skill skill)
    {
        Skill skillToReturn = null;
        switch (skill)
        {
            case Enums.Skill.MAGIC_DURATION:
                skillToReturn = skill_magic_duration;
                break;
            case Enums.Skill.LIFES_COUNT:
                skillToReturn = skill_lifes_count;
                break;
            case Enums.Skill.AXE_DISTANCE:
                skillToReturn = skill_axe_distance;
                break;
            case Enums.Skill.AXE_SPEED:
                skillToReturn = skill_axe_speed;
                break;
            case Enums.Skill.INVISIBILITY:
                skillToReturn = skill_invisibility;
                break;
            case Enums.Skill.IMMORTALITY:
                skillToReturn = skill_immortality;
                break;
            case Enums.Skill.JUMP_POWER:
                skillToReturn = skill_jump_power;
                break;
        }
        return skillToReturn;
    }

    //-------------------------------------GETTERS-----------------------------------
    public Font getActualFont()
    {
        return actualFont;
    }

    public Enums.Language getActualLanguage()
    {
        return actualLanguage;
    }

    public int getXPPointsFromCoins()
    {
       return UserDataManager.getInstance().getTotalCoins() / EXP_POINT_COST; // 100 gold = 1 XP
    }

    public int getTotalAvailableXPPoints()
    {
        int xpPointsInPlayerPrefs = PlayerPrefs.GetInt(UserDataManager.KEY_AVAILABLE_XP);
        int xpPointsFromAvailableCoins = getXPPointsFromCoins();
        int totalAvailableXPPoints = xpPointsInPlayerPrefs + xpPointsFromAvailableCoins;
        return totalAvailableXPPoints;
    }

    public void onLevelCompleted()
    {
        coinsTotal += coinsEarnedInLevel;
        UserDataManager.getInstance().setTotalCoins(coinsTotal);

        coinsTotalDevice += coinsEarnedInLevel;
        UserDataManager.getInstance().setTotalDeviceCoins(coinsTotalDevice);

        bool authenticated = false;
#if UNITY_ANDROID

        authenticated = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
#endif
        if (authenticated)
        {
            if (coinsTotalDevice > 0)
            {
#if UNITY_ANDROID
                id = GPGSIds.achievement_first_coin_earned; 
#else
                id = GameCenterManager.achievement_first_coin_earned;
#endif
                Social.ReportProgress(id, 100.0,
                (bool success) => {
                    if (success)
                    {
                        SoundManager.getInstance().PlayAchievementSound();
                    }
                });
            }

            if (coinsTotalDevice >= 100)
            {
#if UNITY_ANDROID
                id = GPGSIds.achievement_100_coins_earned;
#else
            id = GameCenterManager.achievement_100_coins_earned;
#endif

                Social.ReportProgress(id, 100.0,
                (bool success) => {
                    if (success)
                    {
                        SoundManager.getInstance().PlayAchievementSound();
                    }
                });
            }

            if (coinsTotalDevice >= 500)
            {
#if UNITY_ANDROID
                id = GPGSIds.achievement_500_coins_earned;
#else
            id = GameCenterManager.achievement_500_coins_earned;
#endif

                Social.ReportProgress(id, 100.0,
                (bool success) => {
                    if (success)
                    {
                        SoundManager.getInstance().PlayAchievementSound();
                    }
                });
            }

            if (coinsTotalDevice >= 1000)
            {
#if UNITY_ANDROID
                id = GPGSIds.achievement_1000_coins_earned;
#else
            id = GameCenterManager.achievement_1000_coins_earned;
#endif

                Social.ReportProgress(id, 100.0,
                (bool success) => {
                    if (success)
                    {
                        SoundManager.getInstance().PlayAchievementSound();
                    }
                });
            }

            if (coinsTotalDevice >= 5000)
            {
#if UNITY_ANDROID
                id = GPGSIds.achievement_5000_coins_earned;
#else
            id = GameCenterManager.achievement_5000_coins_earned;
#endif

                Social.ReportProgress(id, 100.0,
                (bool success) => {
                    if (success)
                    {
                        SoundManager.getInstance().PlayAchievementSound();
                    }
                });
            }
        }
        

        if (authenticated)
        {
#if UNITY_ANDROID
            id = GPGSIds.leaderboard_coins_earned_in_story_mode;
#else
            id = GameCenterManager.leaderboard_coins_earned_in_story_mode;
#endif
            Social.ReportScore(coinsTotalDevice, id, (bool success) =>
            {
            });
        }

        int availableXPfromLastGameSession = PlayerPrefs.GetInt(UserDataManager.KEY_AVAILABLE_XP);
        PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, availableXPfromLastGameSession + 1);

    }


    public int getCoinsTotal() {
        return coinsTotal;
    }

    public void ResetCoinsEarnedInLevel()
    {
        coinsEarnedInLevel = 0;
        coinsTotal = UserDataManager.getInstance().getTotalCoins();
    }

    public int getCoinsEarnedInLevel()
    {
        return coinsEarnedInLevel;
    }

    public void resetLifesLeftOnLevelStart()
    {
        lifesLeft = (int)skill_lifes_count.getActualValue(); 
    }

    public int getLifesLeft() {
        return lifesLeft;
    }

    public void setActualColor(Enums.BackgroundTheme levelColor)
    {
        actualColorTheme = levelColor;
        switch (levelColor)
        {
            case Enums.BackgroundTheme.Blue:
                this.actualColor = blueColor;
                break;
            case Enums.BackgroundTheme.Red:
                this.actualColor = redColor;
                break;
            case Enums.BackgroundTheme.Orange:
                this.actualColor = orangeColor;
                break;
            case Enums.BackgroundTheme.Green:
                this.actualColor = greenColor;
                break;
        }
    }

    public Enums.BackgroundTheme getActualColorTheme()
    {
        return actualColorTheme;
    }





}
