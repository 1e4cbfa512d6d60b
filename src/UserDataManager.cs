/*
 * Stores player progress and settings in PlayerPrefs under string keys and keeps one component
 * alive across scene loads. getInstance creates that component lazily from a Resources prefab and
 * caches it. Awake destroys this object when a different cached instance already exists and
 * otherwise keeps it with DontDestroyOnLoad. Per-level keys are built from the level index.
 * Counters read the stored value, which is zero when absent, then add to it and write it back,
 * while best-value setters write only when the new value is higher. No method here calls
 * PlayerPrefs.Save.
 */
using UnityEngine;

public class UserDataManager : MonoBehaviour
{   
    /// <summary>
    /// Values are PlayerPrefs key names; changing a string leaves data already stored under the old
    /// name unreachable.
    /// </summary>
    public static string KEY_ADS_REMOVED = "adsRemoved";
	public static string KEY_SURVIVAL_YOUR_BEST = "yourBestSurvivalScore";
	public static string KEY_SURVIVAL_GLOBAL_BEST = "globalBestSurvivalScore";
	public static string KEY_MAX_DISTANCE_TRAVELED = "maxDistanceTraveled";
	public static string KEY_MAX_RUNNER_COINS_EARNED = "maxRunnerCoinsEarned";
    /// <summary>
    /// Mind the mismatch: KEY_TOTAL_DEVICE_COINS stores under "totalCoins" while KEY_TOTAL_COINS
    /// stores under "actualCoins", so do not swap these when editing.
    /// </summary>
    public static string KEY_TOTAL_DEVICE_COINS = "totalCoins";
    public static string KEY_TOTAL_COINS = "actualCoins";   
	public static string KEY_ENERGY_COLLECTED = "energyCollectedCount";
    public static string TOTAL_PLAYING_MINUTES = "totalPlayingMinutes";
    public static string ENEMIES_KILLED_NORMAL = "enemiesKilledCount";
    public static string ENEMIES_KILLED_WITH_FLYING_AXE = "enemiesKilledFlyingAxeCount";
	public static string KEY_SURVIVAL_RESTARTED_COUNTER_FOR_ADS = "survivalRestartedCount";
	public static string KEY_RUNNER_RESTARTED_COUNTER_FOR_ADS = "runnerRestartedCount";
	public static string KEY_GAME_STARTED_COUNT = "gameStartedCount";
	public static string KEY_RUNNER_COUNTER_TRYING = "runnerCounterTrying";
	public static string KEY_RUNNER_COUNTER_TOTAL = "runnerCounterTotal";
    public static string KEY_CHEAT = "cheatEnabled";

    public static readonly string KEY_AVAILABLE_XP = "availableXPPoints";
    public static readonly string KEY_SKILLPOINTS_MAGIC_DURATION = "magicDurationSkillPoints";
    public static readonly string KEY_SKILLPOINTS_LIFES_COUNT = "lifesCountSkillPoints";
    public static readonly string KEY_SKILLPOINTS_AXE_DISTANCE = "axeDistanceSkillPoints";
    public static readonly string KEY_SKILLPOINTS_AXE_SPEED = "axeSpeedSkillPoints";
    public static readonly string KEY_SKILLPOINTS_INVISIBILITY = "invisibilitySkillPoints";
    public static readonly string KEY_SKILLPOINTS_IMMORTALITY = "immortalitySkillPoints";
    public static readonly string KEY_SKILLPOINTS_JUMP_POWER = "jumpPowerSkillPoints";

    public static readonly string KEY_GAINED_MAGIC_POWER = "gainedMagicPower";

    public static readonly string KEY_SELECTED_LEVEL_INDEX = "selectedLevelNumber";
    public static readonly string KEY_MAX_LEVEL_AVAILABLE_INDEX = "availableLevelNumber";
    /// <summary>
    /// Used as a prefix with the level index appended directly, so level 3 is stored as
    /// "KEY_STARS_REACHED3".
    /// </summary>
    public static readonly string KEY_STARS_REACHED= "KEY_STARS_REACHED";

    
    // sound and music values
    private const string KEY_MUSIC_VOLUME_CHANGED = "mVolumeChanged";
    /// <summary>
    /// Each volume has a separate changed flag because GetFloat returns 0 for a missing key, which
    /// would otherwise be indistinguishable from a volume the user set to zero.
    /// </summary>
    private const string KEY_MUSIC_VOLUME_VALUE = "mVolumeValue";
    private const string KEY_EFX_VOLUME_CHANGED = "efxVolumeChanged";
    private const string KEY_EFX_VOLUME_VALUE = "efxVolumeValue";
    public const string KEY_RUNNER_HELPBOX_SHOWN = "runnerHelpBoxShown";
    public const string KEY_RUNNER_HELPBOX2_SHOWN = "runnerHelpBox2Shown";
    public const string KEY_RUNNER_HELPBOX3_SHOWN = "runnerHelpBox3Shown";

	public const string KEY_LANGUAGE = "selectedLanguage";
	public const string KEY_WORLD_BEST_DISTANCE = "worldBestDistance";

    /// <summary>
    /// Assigned only in getInstance, never in Awake.
    /// </summary>
    static UserDataManager instance;

    /// <summary>
    /// Empty; setup happens in Awake and getInstance.
    /// </summary>
    public UserDataManager()
    {
        

    }

    void Awake()
    {
        // Unity's implicit bool for Object is false both for null and for a destroyed instance;
        // comparing IDs keeps the cached instance from destroying itself.
        if (instance && instance.GetInstanceID() != GetInstanceID())
        {
            // The return stops DontDestroyOnLoad from being applied to the object that is being
            // destroyed.
            DestroyImmediate(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public static UserDataManager getInstance() 
    {
        // Unity's overloaded == also treats a destroyed cached instance as null, so a new one is
        // created in that case.
        if (instance == null)
        {
            // Requires a prefab named "UserDataManager" in a Resources folder carrying this
            // component; if the prefab is missing the call throws, and if it lacks the component
            // the instance stays null.
            GameObject go = Instantiate(Resources.Load("UserDataManager")) as GameObject;
            instance = go.GetComponent<UserDataManager>();
        }
      
		return instance;
    }

    // GETTERS
    public string getKeyLevelCompleted(int levelIndex)
    {
        // For levelIndex 3 this gives "level_3_completed"; the other key builders follow the same
        // pattern with a different suffix.
        return "level_" + levelIndex + "_completed";
    }


    public string getKeyLevelDeaths(int levelIndex)
    {
        return "level_" + levelIndex + "_deaths";
    }

    public string getKeyLevelRestarts(int levelIndex)
    {
        return "level_" + levelIndex + "_restarts";
    }

    public string getKeyLevelLefeBought(int levelIndex)
    {
        return "level_" + levelIndex + "_life_bought";
    }

    public string getKeyLevelVideoWatched(int levelIndex)
    {
        return "level_" + levelIndex + "_video_watched";
    }

    public string getKeyLevelPlayingMinutes(int levelIndex)
    {
        return "level_" + levelIndex + "_playingMinutes";
    }

    // ADD INFO

    public void IncremenetLevelDeaths(int levelIndex)
    {
        string key = getKeyLevelDeaths(levelIndex);
        // GetInt returns 0 for a missing key, so the first death for a level stores 1.
        int currentValue = PlayerPrefs.GetInt(key) ;
        currentValue++;
        PlayerPrefs.SetInt(key, currentValue);
        Debug.Log("levelsDeaths: "+currentValue);
    }

    public void IncremenetLevelRestarts(int levelIndex)
    {
        string key = getKeyLevelRestarts(levelIndex);
        int currentValue = PlayerPrefs.GetInt(key) ;
        currentValue++;
        PlayerPrefs.SetInt(key, currentValue);
        Debug.Log("levelsRestarts: "+currentValue);
    }

    public void IncremenetLifeBoughts(int levelIndex)
    {
        string key = getKeyLevelLefeBought(levelIndex);
        int currentValue = PlayerPrefs.GetInt(key) ;
        currentValue++;
        PlayerPrefs.SetInt(key, currentValue);
        Debug.Log("levelsLifeBoughts: "+currentValue);
    }

    public void IncremenetLevelVideoWatched(int levelIndex)
    {
        string key = getKeyLevelVideoWatched(levelIndex);
        int currentValue = PlayerPrefs.GetInt(key) ;
        currentValue++;
        PlayerPrefs.SetInt(key, currentValue);
        Debug.Log("levelsVideoWatched: "+currentValue);
    }

    public void AddPlayingMinutesInLevel(int levelIndex, float addMinutes)
    {
        string key = getKeyLevelPlayingMinutes(levelIndex);
        // A missing key reads as 0, so adding 2.5 and then 1.5 stores 2.5 and then 4.
        float currentValue = PlayerPrefs.GetFloat(key);
        currentValue += addMinutes;
        PlayerPrefs.SetFloat(key, currentValue);
        Debug.Log("levelPlayingMinutes: "+currentValue);
    }

    public void AddTotalPlayingMinutes(float addMinutes)
    {
        
        float currentValue = PlayerPrefs.GetFloat(TOTAL_PLAYING_MINUTES);
        currentValue += addMinutes;
        PlayerPrefs.SetFloat(TOTAL_PLAYING_MINUTES, currentValue);
        Debug.Log("TOTAL_PLAYING_MINUTES: "+currentValue);
    }
    
    public void setStarsReached( int levelIndex, int stars)
    {
        // Only ever raises the value: with 2 stored, passing 1 leaves 2 and passing 3 stores 3.
        // With nothing stored the baseline is 0, so 0 or a negative count is never written.
        if (stars > getStarsReached(levelIndex))
        {
            string key = KEY_STARS_REACHED + levelIndex;
            PlayerPrefs.SetInt(key, stars);
        }
    }

    public int getStarsReached(int levelIndex)
    {
        string key = KEY_STARS_REACHED + levelIndex;
        return PlayerPrefs.GetInt(key);
    }
    
    public void incrementEnemiesKilledNormal()
    {
        int counter = PlayerPrefs.GetInt(ENEMIES_KILLED_NORMAL);
        // Pre-increment, so the incremented count is what gets written.
        PlayerPrefs.SetInt( ENEMIES_KILLED_NORMAL, ++counter);
    }

    public void incrementEnemiesKilledFlyingAxe()
    {
        int counter = PlayerPrefs.GetInt(ENEMIES_KILLED_WITH_FLYING_AXE);
        PlayerPrefs.SetInt( ENEMIES_KILLED_WITH_FLYING_AXE, ++counter);
    }

    /// <summary>
    /// Overwrites the stored value unconditionally, unlike the best-value updaters below.
    /// </summary>
    public void setTotalDeviceCoins(int totalDeviceCoins)
    {
        PlayerPrefs.SetInt(KEY_TOTAL_DEVICE_COINS, totalDeviceCoins);
    }

    public void setTotalCoins(int totalCoins)
    {
        Debug.Log("UDM setTotalCoins: "+totalCoins);
        PlayerPrefs.SetInt(KEY_TOTAL_COINS, totalCoins);
    }

    public int getTotalDeviceCoins()
    {
        return PlayerPrefs.GetInt(KEY_TOTAL_DEVICE_COINS);
    }

    public int getTotalCoins()
    {
        return PlayerPrefs.GetInt(KEY_TOTAL_COINS);
    }
    
    public void updateDistanceTraveled(int newValue)
    {
        // Same rule as setStarsReached: a missing key counts as 0, so the first positive distance
        // is stored and a zero or negative one never is.
        if (newValue > getMaxDistanceTraveled())
        {
            PlayerPrefs.SetInt(KEY_MAX_DISTANCE_TRAVELED, newValue);
        }
    }

    public int getMaxDistanceTraveled()
    {
        return PlayerPrefs.GetInt(KEY_MAX_DISTANCE_TRAVELED);
    }

    public void updateRunnerCoinsEarned(int newValue)
    {
        if (newValue > getMaxRunnerCoinsEarned())
        {
            PlayerPrefs.SetInt(KEY_MAX_RUNNER_COINS_EARNED, newValue);
        }
    }

    public int getMaxRunnerCoinsEarned()
    {
        return PlayerPrefs.GetInt(KEY_MAX_RUNNER_COINS_EARNED);
    }

    public bool wasMusicValueChanged()
    {
        // True only when the flag holds exactly 1, which setMusicVolume writes.
        return (PlayerPrefs.GetInt(KEY_MUSIC_VOLUME_CHANGED) == 1);
    }

    public bool wasEfxValueChanged()
    {
        return (PlayerPrefs.GetInt(KEY_EFX_VOLUME_CHANGED) == 1);
    }

    public void setMusicVolume(float volume)
    {
        // The changed flag is written together with the value, so any stored volume also counts as
        // a user choice.
        PlayerPrefs.SetFloat(KEY_MUSIC_VOLUME_VALUE, volume);
        PlayerPrefs.SetInt(KEY_MUSIC_VOLUME_CHANGED, 1);
    }

    public void setEfxVolume(float volume)
    {
        PlayerPrefs.SetFloat(KEY_EFX_VOLUME_VALUE, volume);
        PlayerPrefs.SetInt(KEY_EFX_VOLUME_CHANGED, 1);
    }

    public float getMusicVolume()
    {
        // Returns 0 when no volume was ever set; callers check wasMusicValueChanged to tell this
        // apart from a real zero.
        return PlayerPrefs.GetFloat(KEY_MUSIC_VOLUME_VALUE);
    }

    public float getEfxVolume()
    {
        return PlayerPrefs.GetFloat(KEY_EFX_VOLUME_VALUE);
    }

    public void setSkill(Enums.Skill type, int points)
    {
        PlayerPrefs.SetInt(getSkillKeyByType(type), points);
    }

    public int getSkillPoints(Enums.Skill type)
    {
        return PlayerPrefs.GetInt(getSkillKeyByType(type));
    }

    private string getSkillKeyByType(Enums.Skill type)
    {
        // The key is the enum member's name plus "_points", so renaming a Skill member orphans its
        // stored points. These keys differ from the KEY_SKILLPOINTS_* strings above, which
        // setSkill and getSkillPoints do not use.
        return type.ToString() + "_points";
    }
}
