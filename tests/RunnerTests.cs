/*
 * Checks the endless runner mode, built by RunnerLayout after the runner scene loads and driven by
 * the host's simulated frames. Tests press keys, send trigger messages and fire game events. They
 * then read obstacle positions, HUD texts, result screen fields, PlayerPrefs and recorded ads and
 * analytics. The asserted figures show that distance grows by 11 m per second of running and that
 * obstacles sit 10 apart with three kept in the scene. Difficulty is passed obstacles over 40 as a
 * truncated percentage, capped at 100.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RunnerTests : GameTest
{
    /// <summary>
    /// Loads the scene, builds its layout and steps once so the Starts have placed the first
    /// obstacles and filled the HUD.
    /// </summary>
    private static RunnerLayout StartRun()
    {
        Load("RunnerScene");
        RunnerLayout runner = RunnerLayout.Build();
        Host.Step();
        return runner;
    }

    /// <summary>
    /// Obstacle x positions as strings in scene object order, so they can be compared with an exact
    /// array.
    /// </summary>
    private static string[] Obstacles()
    {
        return Host.SceneObjects.Where(g => g.GetComponent<RunnerObstacle>() != null)
            .Select(g => g.transform.position.x.ToString()).ToArray();
    }

    [Fact]
    public void RunnerChainsObstaclesCountsPickupsJumpsAndThrowsTheAxe()
    {
        RunnerLayout runner = StartRun();
        // Three obstacles start 10 apart from 0.
        Assert.Equal(new[] { "0", "10", "20" }, Obstacles());
        Assert.Equal(Enums.GameState.INFINITE_RUNNER, GameManager.getInstance().getGameState());

        Host.Run(2f, 0.25f);
        // After 2 s the obstacle at 0 is gone and a new one at 30 keeps the count at three.
        Assert.Equal(new[] { "10", "20", "30" }, Obstacles());
        // 2 s at 11 m per second gives 22 m; one passed obstacle out of 40 is 2.5%, shown
        // truncated as 2%.
        Assert.Equal("22 m", RunnerLayout.Hud("METRES_COUNTER").text);
        Assert.Equal("2%", RunnerLayout.Hud("DIFFICULTY_TEXT").text);

        Host.Run(0.5f); // a new coin can be picked 0.25 s after it appears
        Collider2D horse = runner.Horse.GetComponent<Collider2D>();
        // Trigger messages carrying the horse's collider act as the horse touching each pickup;
        // after 2 s each counter shows one.
        Host.SendToObject(GameObject.Find("Energy(Clone)"), "OnTriggerEnter2D", horse);
        Host.SendToObject(GameObject.Find("Coin(Clone)"), "OnTriggerEnter2D", horse);
        Host.Run(2f);
        Assert.Equal("x 1", RunnerLayout.Hud("ENERGY_COUNTER").text);
        Assert.Equal("x 1", RunnerLayout.Hud("GOLD_COUNTER").text);

        // W jumps with an upward speed of 6. The first jump shows its help box and slows time to
        // 0.15 until the box closes about 5 s later and is saved as shown.
        Input.PressKey(KeyCode.W);
        Host.Run(0.05f);
        Assert.Equal(6f, runner.Horse.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal("Jump help", GameObject.Find("HelpBoxJump(Clone)").GetComponentInChildren<Text>().text);
        Assert.Equal(0.15f, Time.timeScale);
        Host.Run(5.1f);
        Assert.Null(GameObject.Find("HelpBoxJump(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("runnerHelpBox2Shown"));

        // Space only sets the throw flag on the animator. The axe spawns on the onAxeThrowen
        // event, and the weapon stays hidden until the flying axe is gone 3 s later.
        Input.PressKey(KeyCode.Space);
        Host.Step();
        Assert.True(runner.Horse.janosikAnimator.GetBool("doThrowAxe"));
        Host.Send(runner.Horse, "onAxeThrowen");
        Assert.NotNull(GameObject.Find("FlyingAxe(Clone)"));
        Assert.False(runner.Horse.weapon.activeSelf);
        Host.Run(3f);
        Assert.Null(GameObject.Find("FlyingAxe(Clone)"));
        Assert.True(runner.Horse.weapon.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RunnerResultCountsUpSavesBestScoresAndCoinsAndExits()
    {
        // Saved bests of 10 m and 3 coins are below what this run reaches, and the 100 coins are
        // the total the run adds to.
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_DISTANCE_TRAVELED, 10);
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_RUNNER_COINS_EARNED, 3);
        PlayerPrefs.SetInt(UserDataManager.KEY_TOTAL_COINS, 100);
        PlayerPrefs.SetInt(UserDataManager.KEY_WORLD_BEST_DISTANCE, 500);
        RunnerLayout runner = StartRun();
        RunnerResultController result = runner.Result;
        // The result canvas starts hidden, the cached world best already shows, and the try
        // counter is 1.
        Assert.False(result.canvas.enabled);
        Assert.Equal("500 m", result.worldDistanceText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_COUNTER_TRYING));

        Host.Run(2f, 0.25f);
        for (int i = 0; i < 7; i++) GamePlayEventsManager.FireGoldPickupEvent();
        // Any object tagged HorseObstacle touching the horse ends the run.
        var hazard = new GameObject("Spikes", typeof(BoxCollider2D)) { tag = "HorseObstacle" };
        Host.SendToObject(runner.Horse.gameObject, "OnTriggerEnter2D", hazard.GetComponent<Collider2D>());
        // At death the prefs already hold the new bests and 100 + 7 = 107 coins, while the best
        // score text still shows the old 10 m until the count-up reaches it.
        Assert.Equal("10 m", result.bestScoreText.text);
        Assert.Equal(22, PlayerPrefs.GetInt(UserDataManager.KEY_MAX_DISTANCE_TRAVELED));
        Assert.Equal(7, PlayerPrefs.GetInt(UserDataManager.KEY_MAX_RUNNER_COINS_EARNED));
        Assert.Equal(107, PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS));

        // The canvas opens after 1 s. Coins then count up to 7 over 1.3 s, distance counts from 0
        // to 22 over 2.5 s, and only after that does the best score update with its highlight and
        // sound.
        Host.Run(1f);
        Assert.True(result.canvas.enabled);
        Assert.Equal("x 0", result.coinsEarnedText.text);
        Host.Run(1.3f);
        Assert.Equal("x 7", result.coinsEarnedText.text);
        Assert.Equal("0 m", result.distanceTraveledText.text);
        Host.Run(2.5f);
        Assert.Equal("22 m", result.distanceTraveledText.text);
        Assert.Equal("22 m", result.bestScoreText.text);
        Assert.Equal("7 coins", result.bestScoreText2.text);
        Assert.Contains("highlight", result.bestScoreDistanceAnimator.Triggers);
        Assert.Contains(result.updatedBestScoreSound, SoundManager.getInstance().efxSource.Played);

        // Exiting goes through the loading scene to the main menu, clears the try counter and
        // records runner_exit as the last event.
        result.onExitButtonClicked();
        Host.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("MainMenuScene", GameManager.getInstance().getSceneNameToLoad());
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_COUNTER_TRYING));
        Assert.Equal("runner_exit", UnityEngine.Analytics.Analytics.RecordedEvents.Last().name);

        // The campaign goes on from the total the run stored.
        CampaignLayout.Open("Level3");
        // One campaign coin brings the total to 107 + 1 = 108.
        GamePlayEventsManager.FireGoldPickupEvent();
        GamePlayEventsManager.FireLevelCompletedEvent();
        Assert.Equal(108, PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DifficultyIsPassedObstaclesOver40AndPicksHarderObstacles()
    {
        RunnerLayout runner = StartRun();
        runner.Horse.transform.position = new Vector3(1e6f, 0, 0); // passes one obstacle a frame
        var made = new List<string>();
        var shown = new List<string>();
        // Each step passes one obstacle, so index n - 1 of both lists holds the state after n
        // obstacles are passed.
        for (int passed = 1; passed <= 140; passed++)
        {
            Host.Step();
            made.Add(Host.SceneObjects.Where(g => g.GetComponent<RunnerObstacle>() != null)
                .OrderBy(g => g.transform.position.x).Last().name.Replace("(Clone)", ""));
            shown.Add(RunnerLayout.Hud("DIFFICULTY_TEXT").text);
        }
        // 39 passed gives 97.5%, shown as 97%; from 40 on the text stays at 100%.
        Assert.Equal(new[] { "2%", "25%", "50%", "97%", "100%", "100%" }, new[] { 1, 10, 20, 39, 40, 140 }.Select(n => shown[n - 1]));
        // Hard never appears among the first ten new obstacles but does appear among the next
        // twenty.
        Assert.DoesNotContain("Hard", made.Take(10));
        Assert.Contains("Hard", made.Skip(10).Take(20));
        // Chances are capped at 80, so Medium (100 at full difficulty) sometimes fails and Easy still comes.
        Assert.Contains("Easy", made.Skip(40));
    }

    [Fact]
    public void ObstaclesPlaceCoinsByTheirDifficulty()
    {
        RunnerLayout runner = StartRun();
        InfiniteRunnerScene scene = runner.Scene;
        GameObject[] prefabs = { scene.obstacleEmpty, scene.obstaclesDeco[0], scene.obstaclesEasy[0], scene.obstaclesMedium[0], scene.obstaclesHard[0] };
        // Thirty copies each of empty, deco, easy, medium and hard are placed 100 apart from x
        // 1000, so i / 30 picks the kind.
        for (int i = 0; i < 150; i++) Object.Instantiate(prefabs[i / 30], new Vector3(1000 + 100 * i, 0, 0), Quaternion.identity);
        Host.Step();

        // Coins right of 1000 are grouped by the 100 wide slot of the obstacle that placed them; a
        // coin at x 1350 falls in slot 3.
        var coins = Host.SceneObjects.Where(g => g.name == "Coin(Clone)" && g.transform.position.x > 1000)
            .GroupBy(g => (int)(g.transform.position.x - 1000) / 100).ToDictionary(c => c.Key, c => c.Count());
        // For each kind, this gives the sorted distinct coin counts over its 30 slots, with a slot
        // without coins counting as 0.
        int[][] counts = Enumerable.Range(0, 5).Select(type => Enumerable.Range(30 * type, 30)
            .Select(i => coins.ContainsKey(i) ? coins[i] : 0).Distinct().OrderBy(n => n).ToArray()).ToArray();
        // Empty and deco obstacles place no coins, easy places exactly one, medium one to three
        // and hard one to five.
        Assert.Equal(new[] { new[] { 0 }, new[] { 0 }, new[] { 1 }, new[] { 1, 2, 3 }, new[] { 1, 2, 3, 4, 5 } }, counts);
    }

    [Fact]
    public void DistanceIs11PerSecondOfRunningNotPausedAndAlive()
    {
        RunnerLayout runner = StartRun();
        Text metres = RunnerLayout.Hud("METRES_COUNTER");
        // 1 s gives 11 m. A pause holds the distance, 2 s more gives 33 m, and after the horse
        // dies it holds again.
        Host.Run(1f, 0.25f);
        Assert.Equal("11 m", metres.text);
        SystemEventsManager.FireGamePausedEvent(true);
        Host.Run(1f, 0.25f);
        Assert.Equal("11 m", metres.text);
        SystemEventsManager.FireGamePausedEvent(false);
        Host.Run(2f, 0.25f);
        Assert.Equal("33 m", metres.text);
        runner.Horse.killPlayer("", false);
        Host.Run(1f, 0.25f);
        Assert.Equal("33 m", metres.text);
    }

    [Fact]
    public void RunnerBestScoresOnlyRise()
    {
        // Bests of 100 m and 50 coins are above this run's 11 m and 1 coin, so neither may be
        // lowered or highlighted.
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_DISTANCE_TRAVELED, 100);
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_RUNNER_COINS_EARNED, 50);
        RunnerLayout runner = StartRun();
        Host.Run(1f, 0.25f);
        GamePlayEventsManager.FireGoldPickupEvent();
        runner.Horse.killPlayer("", false);
        Host.Run(5f);

        Assert.Equal("11 m", runner.Result.distanceTraveledText.text);
        Assert.Equal("100 m", runner.Result.bestScoreText.text);
        Assert.Equal("50 coins", runner.Result.bestScoreText2.text);
        Assert.Equal(100, PlayerPrefs.GetInt(UserDataManager.KEY_MAX_DISTANCE_TRAVELED));
        Assert.Equal(50, PlayerPrefs.GetInt(UserDataManager.KEY_MAX_RUNNER_COINS_EARNED));
        Assert.Empty(runner.Result.bestScoreDistanceAnimator.Triggers);
    }

    [Fact]
    public void RestartAdCounterCyclesAndShowsAnAdAtTwoUnlessAdsAreRemoved()
    {
        RunnerLayout runner = StartRun();
        // Ads shown so far are cleared so the count covers only the restarts.
        Advertisement.Shown.Clear();
        var cycle = new List<string>();
        for (int i = 0; i < 10; i++)
        {
            // From the sixth restart onward, ads count as removed.
            if (i == 5) PlayerPrefs.SetInt(UserDataManager.KEY_ADS_REMOVED, 1);
            runner.Result.onRestartButtonClicked();
            cycle.Add(PlayerPrefs.GetInt(UserDataManager.KEY_RUNNER_RESTARTED_COUNTER_FOR_ADS) + ":" + Advertisement.Shown.Count);
        }
        // The counter runs 1 to 4, then wraps to 0. The ad shows when the counter reaches 2 in the
        // first cycle, but not in the second, because ads are removed by then.
        Assert.Equal(new[] { "1:0", "2:1", "3:1", "4:1", "0:1", "1:1", "2:1", "3:1", "4:1", "0:1" }, cycle);
        // A restart goes through the loading scene back to the runner scene.
        Host.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("RunnerScene", GameManager.getInstance().getSceneNameToLoad());
    }
}
