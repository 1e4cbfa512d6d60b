/*
 * Drives the runner mode's result screen. Start resolves the scene objects, hides the canvas,
 * increments two attempt counters in PlayerPrefs and shows the stored world best distance. The
 * first player-killed event starts a coroutine: it localises the texts, detects new personal
 * bests, stores the scores and adds the coins to the total, then after 0.75 s shows the canvas.
 * Animated counters then chain through the counter-finished event: coins first, distance 0.5 s
 * later, and finally the best-score highlights. The restart and exit buttons load scenes, and
 * every fifth restart may show a video ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;

public class RunnerResultController : MonoBehaviour {

    public Canvas canvas;

    public GameObject blackBox;
    public GameObject background;

    public Text coinsLabel;
    public Text coinsEarnedText;

    public Image coinsImage;

    public Text distanceTraveledText;
    public Text distanceTraveledLabel;

    public Text bestScoreLabel;
    public Text bestScoreText;
    public Text bestScoreText2;
    public Text bestScoreSeparator;

    public Text resultText;

    public Text worldDistanceLabel;
    public Text worldDistanceText;

    public GameObject mainMenuButton;
    public GameObject restartButton;

    public AudioClip updatedBestScoreSound;

    public Counter counterCoinsEarned;
    public Counter counterDistance;

    public Animator bestScoreCoinsAnimator;
    public Animator bestScoreDistanceAnimator;

    public Text[] fontAffectedTexts;

    private ISceneManager sceneManager;
    private InfiniteRunnerScene infiniteRunnerScene;
    private RunnerController runnerController;

    /// <summary>
    /// Set in startCounters so the counters start only once, even if showAll(true) runs again.
    /// </summary>
    private bool counting;
    /// <summary>
    /// Lets onPlayerKilled act only once, so a repeated kill event cannot add the collected coins
    /// to the total a second time.
    /// </summary>
    private bool shown;

    /// <summary>
    /// Set in updateResultScreen by comparing against the stored bests before they are updated.
    /// They are read only after the counters finish, to decide on the highlight and sound.
    /// </summary>
    private bool reachedHigherScore_coins;
    private bool reachedHigherScore_distance;

    private string resultStr;
    private string coinsEarnedStr;
    private string distanceTraveledStr;
    private string yourBestScoreStr;
    private string worldBestScoreStr;
    /// <summary>
    /// Filled by UpdateTextByLanguage. It is also used as the suffix of the best-coins text in two
    /// places.
    /// </summary>
    private string coinsStr;

    // Use this for initialization
    void Start () {
        GameObject sceneManagerObject = GameObject.Find("SCENE_MANAGER");
        sceneManager = (ISceneManager) sceneManagerObject.GetComponent(typeof(ISceneManager));

        infiniteRunnerScene = sceneManagerObject.GetComponent<InfiniteRunnerScene>();

        // The scene needs an object named HorsePlayer with a RunnerController component.
        runnerController = GameObject.Find("HorsePlayer").GetComponent<RunnerController>();

        updateColor();
        showAll(false);

        // increase runner tries counter
        int triesCounter = 1 + PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_COUNTER_TRYING);
        PlayerPrefs.SetInt(UserDataManager.KEY_RUNNER_COUNTER_TRYING, triesCounter);

        // increase runner in level tried
        int totalCounter = 1 + PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_COUNTER_TOTAL);
        PlayerPrefs.SetInt(UserDataManager.KEY_RUNNER_COUNTER_TOTAL, totalCounter);

        updateWorldScore();
    }

    void OnEnable()
    {
        GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
        GUIEventsManager.onCounterFinished += onCounterFinished;
    }

    void OnDisable()
    {
        GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
        GUIEventsManager.onCounterFinished -= onCounterFinished;
    }


    private void updateWorldScore()
    {
        int bestDistance = PlayerPrefs.GetInt("worldBestDistance");

        // A missing key reads as 0, which leaves the label with its scene text.
        if (bestDistance > 0)
        {
            worldDistanceText.text = bestDistance + " m";
        }
    }

    private void onCounterFinished(Enums.Counters counter)
    {
        // Invoke finds methods by their name string, so these strings must match the method names
        // exactly.
        if (counter == Enums.Counters.RUNNER_COINS)
        {
            Invoke("startDistanceCounter", 0.5f);
        }

        if (counter == Enums.Counters.RUNNER_DISTANCE)
        {
            Invoke("updateBestScoreDistanceText", 0.5f);
            // Both highlights fire after the same delay. Only the distance method always plays the
            // sound; the coin method plays it only when distance did not improve, so two new bests
            // give a single sound.
            Invoke("updateBestScoreCoinText", 0.5f);
        }
    }

    private void onPlayerKilled()
    {
        if (shown) return;
        // The coroutine is also started by name. It updates the data at once and shows the screen
        // after a delay.
        StartCoroutine("showResultAfterDelay");
        shown = true;
    }

    private void showAll(bool visible)
    {
        canvas.enabled = visible;
        // Reports the distance each time showAll runs, whether it is showing or hiding.
        saveRunnerScore();

        if (visible && !counting)
        {
            startCounters();
        }
    }


    private void saveRunnerScore()
    {
       // Reports only when signed in to Google Play Games. The traveled distance is the score, and
       // the callback ignores the result.
       if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
            Social.ReportScore(runnerController.getTraveledDistance(), "YOUR_DISTANCE_LEADERBOARD_ID", (bool success) => { });
        }
    }

    private void startCounters()
    {
        coinsEarnedText.text = "x 0";
        distanceTraveledText.text = "0 m";
        counting = true;

        // More than 5 coins get an animated count after 0.5 s. Otherwise the final value is
        // written at once and the finished event is fired by hand, so the distance counter still
        // follows. For example, 3 coins shows "x 3" and the distance counts 0.5 s later.
        if (runnerController.getCollectedCoins() > 5)
        {
            Invoke("startCoinsCounter", 0.5f);
        } else {
            coinsEarnedText.text = "x " + runnerController.getCollectedCoins();
            GUIEventsManager.FireCounterFinishedEvent(Enums.Counters.RUNNER_COINS);
        }
    }

    private void startCoinsCounter()
	{
        counterCoinsEarned.startCounter(0, runnerController.getCollectedCoins(), 1f, true);
    }

    private void startDistanceCounter()
    {
        counterDistance.startCounter(0, runnerController.getTraveledDistance(), 1f, true);
    }

    private void updateBestScoreCoinText()
    {
        // Runs only on a new best, swapping the older value written in updateResultScreen for the
        // updated stored maximum.
        if (reachedHigherScore_coins)
        {
            bestScoreText2.text = UserDataManager.getInstance().getMaxRunnerCoinsEarned() + " " + coinsStr;
            bestScoreCoinsAnimator.SetTrigger("highlight");
            if (!reachedHigherScore_distance) SoundManager.getInstance().PlaySound(updatedBestScoreSound);
        }
    }

    private void updateBestScoreDistanceText()
    {
        if (reachedHigherScore_distance)
        {
            bestScoreText.text = UserDataManager.getInstance().getMaxDistanceTraveled() + " m";
            bestScoreDistanceAnimator.SetTrigger("highlight");
            SoundManager.getInstance().PlaySound(updatedBestScoreSound);
        }
    }

    private IEnumerator showResultAfterDelay()
    {
        // Runs before the delay, so the stored scores and coin total are already updated when the
        // canvas appears.
        updateResultScreen();
        yield return new WaitForSeconds(0.75f);
        showAll(true);
    }

    private void updateResultScreen()
    {
        UpdateTextByLanguage();

        // check for best score
        if (runnerController.getCollectedCoins() > UserDataManager.getInstance().getMaxRunnerCoinsEarned())
        {
            reachedHigherScore_coins = true;
        }
        if (runnerController.getTraveledDistance() > UserDataManager.getInstance().getMaxDistanceTraveled())
        {
            reachedHigherScore_distance = true;
        }

        // update data in UserDataManager

        // population max distance
        bestScoreText.text = UserDataManager.getInstance().getMaxDistanceTraveled() + " m";

        // population max runner coins
        bestScoreText2.text = UserDataManager.getInstance().getMaxRunnerCoinsEarned() + " " + coinsStr;

        UserDataManager.getInstance().updateDistanceTraveled(runnerController.getTraveledDistance());
        UserDataManager.getInstance().updateRunnerCoinsEarned(runnerController.getCollectedCoins());


        // add coins

        int totalCoins = PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS);

        Debug.Log("earnedInLevel: " + runnerController.getCollectedCoins() + ", totalCoins: " + totalCoins);

        // Adds this run's coins to the stored total. For example, 120 + 12 stores 132.
        int result = totalCoins + runnerController.getCollectedCoins();

        UserDataManager.getInstance().setTotalCoins(result);

    }

    private void UpdateTextByLanguage()
    {
        Enums.Language actualLanguage = GameDataManager.getInstance().getActualLanguage();
        Debug.Log("language: "+ actualLanguage);

        switch (actualLanguage)
        {
            case Enums.Language.ENG:
                resultStr = "Result";
                coinsEarnedStr = "Coins earned:";
                distanceTraveledStr = "Distance traveled:";
                yourBestScoreStr = "Your best score:";
                worldBestScoreStr = "Max distance:";
                coinsStr = "coins";
                break;

            case Enums.Language.SK:
                resultStr = "Výsledok";
                coinsEarnedStr = "Nazbierané mince:";
                distanceTraveledStr = "Prejdená vzdialenosť:";
                yourBestScoreStr = "Tvoje najlepšie skóre:";
                worldBestScoreStr = "Max. vzdialenosť:";
                coinsStr = "mincí";
                break;

            case Enums.Language.PL:
                resultStr = "Wynik";
                coinsEarnedStr = "Zarobione monety:";
                distanceTraveledStr = "Przebytą odległość:";
                yourBestScoreStr = "Twój najlepszy wynik:";
                worldBestScoreStr = "Maksymalna odległość:";
                coinsStr = "monety";
                break;
        }

        Debug.Log("resultText: " + resultStr);
        resultText.text = resultStr;
        coinsLabel.text = coinsEarnedStr;
        distanceTraveledLabel.text = distanceTraveledStr;
        bestScoreLabel.text = yourBestScoreStr;
        worldDistanceLabel.text = worldBestScoreStr;

        Font actualFont = GameDataManager.getInstance().getActualFont();
        // Every Text in fontAffectedTexts gets the current font, whatever the language.
        for (int a = 0; a < fontAffectedTexts.Length; a++)
        {
            Text nextText = fontAffectedTexts[a];
            nextText.font = actualFont;
        }
    }

    // ---- Button click events ----

    public void onRestartButtonClicked() {

        bool adsRemoved = PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED) == 1;

        // Stores a count that cycles through 1, 2, 3, 4, 0. For example, a stored 4 becomes 5 and
        // wraps to 0. The ad plays when the count reaches 2, so at most once in five restarts, and
        // never once ads are removed.
        int counter = PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_RESTARTED_COUNTER_FOR_ADS);
        counter++;

        if (counter >= 5) counter = 0;

        if (counter == 2 && !adsRemoved) {
            Advertisement.Show("video");
        }

        PlayerPrefs.SetInt(UserDataManager.KEY_RUNNER_RESTARTED_COUNTER_FOR_ADS, counter);

        // The reload happens whether or not an ad was shown.
        GameManager.getInstance().LoadScene(Enums.SceneName.RunnerScene, true);
    }

    public void onExitButtonClicked() {
        MyAnalytics.OnRunnerExit();
        // Clears only the consecutive-attempts counter. The total counter is kept.
        PlayerPrefs.SetInt(UserDataManager.KEY_RUNNER_COUNTER_TRYING, 0);
        GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, true);
    }

    // ---- Other methods ----

    private void updateColor() {
        background.GetComponent<Image> ().color = getColorFromTheme ();
    }

    /// <summary>
    /// Uses the same mapping as the pause menu, with orange as the fallback.
    /// </summary>
    private Color getColorFromTheme() {
        Enums.BackgroundTheme theme = sceneManager.getThemeColor ();

        switch (theme) {
            case Enums.BackgroundTheme.Orange:
                return GameDataManager.getInstance ().orangeColor;

            case Enums.BackgroundTheme.Blue:
                return GameDataManager.getInstance ().blueColor;

            case Enums.BackgroundTheme.Red:
                return GameDataManager.getInstance ().redColor;

            case Enums.BackgroundTheme.Green:
                return GameDataManager.getInstance ().greenColor;
        }

        return GameDataManager.getInstance ().orangeColor;
    }
}
