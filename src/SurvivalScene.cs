/*
 * Runs the endless survival mode. Waves start on timers, Update queues each wave's enemy spawns
 * one by one, and enemy kill events count toward finishing the wave. Player death ends the run
 * with a result canvas and a coin payout. The wave number is the score: it is shown on screen,
 * kept in PlayerPrefs as personal and global best, and reported to Google Play Games when signed
 * in. Awake reads the saved state, and Start builds the UI and schedules the first wave two
 * seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SurvivalScene : MonoBehaviour, ISceneManager
{
    public GameObject LifesCountSymbol;
    public GameObject LifesCountCount;

    public Enums.SceneName sceneName;
    public Enums.BackgroundTheme themeColor;
    public SpawnPoint enemySpawnManager;
    public Image canvasBackground;
    public List<Obelisk> obelisks;
    public Text waveLabelText;
    public Text waveNumberText;
    public Text bigText;
    public Text actualScoreLabel;
    public Text actualScoreNumber;
    public Text yourBestScoreLabel;
    public Text yourBestScoreNumber;
    public Text globalBestScoreLabel;
    public Text globalBestScoreNumber;
    public Text coinsCount;
    public Text adsDebugText;
    public Text canvasTitleText;
    public Text menuButtonText;
    public Text videoButtonText;
    public Text restartButtonText;

    private Canvas resultCanvas;
    /// <summary>
    /// True from StartNextWave until the wave is finished or the player dies. It gates spawning in
    /// Update and decides the score reported on death.
    /// </summary>
    private bool waveActive;
    /// <summary>
    /// Starts from the saved wave index and is incremented at each wave start. It is therefore the
    /// wave in progress, or the last finished wave while between waves.
    /// </summary>
    private int waveNumber;
    private int waveKills;
    private int totalKills;
    private int enemiesInThisWave;
    /// <summary>
    /// Counts spawns already queued for the current wave, not spawns that have happened; it rises
    /// when the Invoke is scheduled.
    /// </summary>
    private int waveEnemiesSpawnedCount;
    private int totalEnemiesSpawnedCount;
    private string nextWaveStr;
    private string youSurvivedStr;

    private int yourBestScore;
    private int globalBestScore;

    private void Awake()
    {
        // The game state is set in Awake so it is in place before any other object's Start runs.
        GameManager.getInstance().setGameState(Enums.GameState.SURVIVAL);

        GameDataManager.getInstance().survivalSceneForRestart = sceneName;
        // With a saved index of 0, the label shows 0 until the first wave raises it to 1.
        this.waveNumber = GameDataManager.getInstance().survivalWaveIndex;
        this.waveNumberText.text = "" + waveNumber;

        actualScoreNumber.text = "" + waveNumber;

        // Missing keys read as 0, so a first run shows zero for both bests.
        this.yourBestScore = PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_YOUR_BEST);
        this.globalBestScore = PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST);
        this.yourBestScoreNumber.text = "" + yourBestScore;
        this.globalBestScoreNumber.text = "" + globalBestScore;
    }

    void Start()
    {
        // The debug text shows only when the cheat key holds a nonzero value.
        if (PlayerPrefs.GetInt(UserDataManager.KEY_CHEAT) == 0) this.adsDebugText.enabled = false;

        this.bigText.enabled = false;
        GameManager.getInstance().setSceneToLoad(this.sceneName);

        // Found by object name, so the scene must hold an object named SURVIVAL_RESULT_CANVAS with
        // a Canvas; otherwise Start throws.
        resultCanvas = GameObject.Find("SURVIVAL_RESULT_CANVAS").GetComponent<Canvas>();
        resultCanvas.enabled = false;

        canvasBackground.color = getColorFromTheme();

        LifesCountCount.SetActive(false);
        LifesCountSymbol.SetActive(false);

        UpdateTextByLanguage();
        Invoke("StartNextWave", 2);
    }

    private void UpdateTextByLanguage()
    {
        Enums.Language language = GameDataManager.getInstance().getActualLanguage();

        // A language outside these three cases keeps the texts set in the scene, and
        // youSurvivedStr stays null, which C# string concatenation treats as empty.
        switch (language)
        {
            case Enums.Language.ENG:
                this.canvasTitleText.text = "You were killed";
                this.actualScoreLabel.text = "Survived waves:";
                this.yourBestScoreLabel.text = "Your best score:";
                this.globalBestScoreLabel.text = "Best score:";
                this.menuButtonText.text = "Menu";
                this.videoButtonText.text = "Watch video to continue";
                this.restartButtonText.text = "Restart";

                this.waveLabelText.text = "Wave:";
                this.nextWaveStr = "Next wave...";
                this.youSurvivedStr = "You have survived\nwave";
                break;

            case Enums.Language.SK:
                this.canvasTitleText.text = "Bol si zabitý";
                this.actualScoreLabel.text = "Počet prežitých vĺn:";
                this.yourBestScoreLabel.text = "Tvoje najlepšie skóre:";
                this.globalBestScoreLabel.text = "Najlepšie skóre:";
                this.menuButtonText.text = "Menu";
                this.videoButtonText.text = "Pozri video pre pokračovanie";
                this.restartButtonText.text = "Reštart";

                this.waveLabelText.text = "Vlna:";
                this.nextWaveStr = "Ďalšia vlna...";
                this.youSurvivedStr = "Prežil si vlnu";
                break;

            case Enums.Language.PL:
                this.canvasTitleText.text = "Zostałeś zabity";
                this.actualScoreLabel.text = "Liczba ocalałych fal:";
                this.yourBestScoreLabel.text = "Twój najlepszy wynik:";
                this.globalBestScoreLabel.text = "Najlepszy wynik:";
                this.menuButtonText.text = "Menu";
                this.videoButtonText.text = "Obejrzyj wideo, aby kontynuować";
                this.restartButtonText.text = "Uruchom ponownie";

                this.waveLabelText.text = "Fala:";
                this.nextWaveStr = "Następna fala";
                this.youSurvivedStr = "Przetrwałeś falę";
                break;
        }

        Font font = GameDataManager.getInstance().getActualFont();
        // A null font means the fonts set in the scene are kept.
        if (font != null)
        {
            this.bigText.font = font;
            this.actualScoreLabel.font = font;
            this.actualScoreNumber.font = font;
            this.yourBestScoreLabel.font = font;
            this.yourBestScoreNumber.font = font;
            this.globalBestScoreLabel.font = font;
            this.globalBestScoreNumber.font = font;
            this.menuButtonText.font = font;
            this.videoButtonText.font = font;
            this.restartButtonText.font = font;
            this.canvasTitleText.font = font;
        }
    }

    private void OnEnable()
    {
        GamePlayEventsManager.onEnemyKilled += onEnemyKilled;
        GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
    }

    private void OnDisable()
    {
        GamePlayEventsManager.onEnemyKilled -= onEnemyKilled;
        GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
    }

    void Update()
    {
        // Queues at most one spawn per frame and counts it at once. A wave of 3 is fully queued
        // within three frames, while the enemies themselves arrive over several seconds.
        if (waveActive && waveEnemiesSpawnedCount < enemiesInThisWave)
        {
            waveEnemiesSpawnedCount++;
            Invoke("SpawnEnemy", GetSpawnDelay());
        }
    }

    public CheckpointGillotine getInitialCheckpoint()
    {
        // This scene places no initial checkpoint.
        return null;
    }

    public int getMinEarnedCoinsFor5Stars()
    {
        return 0;
    }

    public Enums.BackgroundTheme getThemeColor()
    {
        return this.themeColor;
    }

    public int GetWaveIndex()
    {
        return this.waveNumber;
    }

    private Color getColorFromTheme()
    {
        switch (this.themeColor)
        {
            case Enums.BackgroundTheme.Orange:
                return GameDataManager.getInstance().orangeColor;
            case Enums.BackgroundTheme.Blue:
                return GameDataManager.getInstance().blueColor;
            case Enums.BackgroundTheme.Red:
                return GameDataManager.getInstance().redColor;
            case Enums.BackgroundTheme.Green:
                return GameDataManager.getInstance().greenColor;
            // Unknown themes fall back to orange, the same as the Orange case.
            default:
                return GameDataManager.getInstance().orangeColor;
        }
    }

    // MARK -- EVENT HANDLERS
    void onPlayerKilled()
    {
        Invoke("ShowResultCanvas", 1);

        // A wave still active when the player dies was not survived.
        bool authenticated = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
        if (authenticated)
        {
            // For example, dying during wave 5 reports 4, while dying between waves after
            // finishing wave 5 reports 5.
            Social.ReportScore((long)(waveActive ? this.waveNumber - 1 : this.waveNumber), "YOUR_SURVIVAL_LEADERBOARD_ID", (bool success) => {  });
        }

        // Waves stop with the player; no more enemies spawn behind the result canvas.
        waveActive = false;
        CancelInvoke("SpawnEnemy");
        // Cancelling StartNextWave also stops a wave that FinishWave queued just before the death.
        CancelInvoke("StartNextWave");
    }

    private void ShowResultCanvas()
    {
        this.resultCanvas.enabled = true;
        // Coins are added to the saved total only when the canvas appears, one second after death.
        this.EarnCollectedCoins();
    }

    void onEnemyKilled()
    {
        waveKills++;
        // totalKills keeps counting across waves, while waveKills resets at each wave start.
        totalKills++;
        if (waveKills >= enemiesInThisWave)
        {
            FinishWave();
        }
    }

    /// <summary>
    /// The delay grows with the number already scheduled, so enemies arrive spread out: the third
    /// one scheduled waits 1 to 3 seconds plus 6, that is 7 to 9 seconds.
    /// </summary>
    float GetSpawnDelay()
    {
        return Random.Range(1f, 3f) + (waveEnemiesSpawnedCount * 2);
    }

    void SpawnEnemy()
    {
        enemySpawnManager.SpawnEnemy();
    }

    private void EarnCollectedCoins()
    {
        // Adds this run's earnings to the saved total; for example, 120 saved plus 15 earned shows
        // and stores 135.
        int totalCoins = PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS);
        int earnedInLevel = GameDataManager.getInstance().getCoinsEarnedInLevel();

        Debug.Log("earnedInLevel: " + earnedInLevel + ", totalCoins: " + totalCoins);

        int newTotalCoins = totalCoins + earnedInLevel;
        this.coinsCount.text = "" + newTotalCoins;

        UserDataManager.getInstance().setTotalCoins(newTotalCoins);
    }

    void FinishWave()
    {
        waveActive = false;
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().winSound, 1);

        bigText.text = youSurvivedStr + " " + waveNumber;
        bigText.enabled = true;

        foreach (Obelisk obelisk in this.obelisks)
        {
            obelisk.ResetObelisk();
        }

        Invoke("HideBigText", 2);

        actualScoreNumber.text = "" + waveNumber;

        // The best is saved and reported only when the finished wave beats the stored best, for
        // example finishing wave 7 over a best of 6.
        if (waveNumber > yourBestScore)
        {
            PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_YOUR_BEST, waveNumber);
            yourBestScoreNumber.text = "" + waveNumber;

            bool authenticated = GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
            if (authenticated)
            {
                Social.ReportScore((long)this.waveNumber, "YOUR_SURVIVAL_LEADERBOARD_ID", (bool success) => {  });

                // The achievement is reported as fully complete, 100, from wave 10 onward.
                if (this.waveNumber > 9)
                {
                    Social.ReportProgress("YOUR_SURVIVAL_WAVE_10_ACHIEVEMENT_ID", 100.0, (bool success) => {
                        if (success)
                        {
                            SoundManager.getInstance().PlayAchievementSound();
                        }
                    });
                }
            }
        }

        // The global best is raised only when it already holds a positive value, so a stored 0 is
        // never replaced from here.
        if (waveNumber > globalBestScore && globalBestScore > 0)
        {
            PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST, waveNumber);
            globalBestScoreNumber.text = "" + waveNumber;
        }

        // The next wave begins three seconds after this one ends, one second after the banner
        // hides.
        Invoke("StartNextWave", 3);
    }

    void StartNextWave()
    {
        // The counters reset before the count is recomputed and waveActive is set, so Update
        // queues the new wave from zero.
        waveKills = 0;
        waveEnemiesSpawnedCount = 0;
        UpdateWaveEnemiesCount();
        waveActive = true;

        enemySpawnManager.DeleteDeadBodies();
    }

    void HideBigText()
    {
        bigText.enabled = false;
    }

    void UpdateWaveEnemiesCount()
    {
        waveNumber++;
        waveNumberText.text = waveNumber + "";

        // Wave 1 needs 3 enemies, wave 2 needs 5, and wave 10 needs 21.
        enemiesInThisWave = 1 + (waveNumber * 2);
    }
}
