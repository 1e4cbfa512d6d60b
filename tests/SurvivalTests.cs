/*
 * Exercises survival mode end to end through a stepped host. Each test sets the starting wave
 * index, loads Survival_2, and then advances time with Host.Run. Gameplay events are fired
 * directly instead of simulating combat. Results are checked through UI text, PlayerPrefs keys,
 * and the recorded sound and ad calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class SurvivalTests : GameTest
{
    /// <summary>
    /// The wave index is zero-based and must be set before Load so the scene picks it up: index 0
    /// shows wave 1, index 2 shows wave 3. The Step after Build runs one frame so the scene's
    /// start-up code has executed before the caller asserts.
    /// </summary>
    private static SurvivalLayout StartSurvival(int waveIndex = 0)
    {
        GameDataManager.getInstance().survivalWaveIndex = waveIndex;
        Load("Survival_2");
        SurvivalLayout survival = SurvivalLayout.Build(Enums.SceneName.Survival_2);
        Host.Step();
        return survival;
    }

    private static int Soldiers()
    {
        // Counts only spawned instances, whose names end in "(Clone)", so soldier objects placed
        // in the scene itself are not counted.
        return Host.SceneObjects.Count(g => g.name.StartsWith("Soldier") && g.name.EndsWith("(Clone)"));
    }

    private static void KillEnemies(int count)
    {
        for (int i = 0; i < count; i++) GamePlayEventsManager.FireEnemyKilledEvent();
    }

    [Fact]
    public void SurvivalRunsWavesCountsKillsLightsObelisksAndShowsTheResult()
    {
        PlayerPrefs.SetInt(UserDataManager.KEY_TOTAL_COINS, 40);
        SurvivalLayout survival = StartSurvival();
        SurvivalScene scene = survival.Scene;
        Assert.Equal(Enums.GameState.SURVIVAL, GameManager.getInstance().getGameState());
        Assert.Equal("Wave:", scene.waveLabelText.text);
        Assert.Equal("0", scene.waveNumberText.text);
        Assert.False(GameObject.Find("SURVIVAL_RESULT_CANVAS").GetComponent<Canvas>().enabled);

        // Twelve seconds is enough for wave 1 to start and spawn 3 soldiers (1 + 2·1).
        Host.Run(12f);
        Assert.Equal("1", scene.waveNumberText.text);
        Assert.Equal(3, Soldiers());

        // Keeping the player on the obelisk for six seconds lights it: glow1 shows, glow5 gets its
        // start trigger, and two Energy clones appear.
        survival.Player.transform.position = survival.Obelisk.transform.position;
        Host.Run(6f);
        Assert.True(survival.Obelisk.glow1.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("start", survival.Obelisk.glow5.GetComponent<Animator>().Triggers);
        Assert.Equal(2, Host.SceneObjects.Count(g => g.name == "Energy(Clone)"));

        // The third kill ends wave 1. It shows the banner, plays the win sound, stores a best of
        // 1, and turns the obelisk glow back off.
        KillEnemies(3);
        Assert.Equal("You have survived\nwave 1", scene.bigText.text);
        Assert.True(scene.bigText.enabled);
        Assert.Contains(SoundManager.getInstance().winSound, SoundManager.getInstance().efxSourceConstantPitch.Played);
        Assert.Equal("1", scene.yourBestScoreNumber.text);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_YOUR_BEST));
        Assert.False(survival.Obelisk.glow1.GetComponent<SpriteRenderer>().enabled);
        // After 3.1 seconds the banner hides and wave 2 is announced, but its soldiers have not
        // spawned yet.
        Host.Run(3.1f);
        Assert.False(scene.bigText.enabled);
        Assert.Equal("2", scene.waveNumberText.text);
        Assert.Equal(0, Soldiers());

        // The two gold pickups are added to the 40 stored coins, so the result canvas, shown about
        // a second after death, reads 42.
        GamePlayEventsManager.FireGoldPickupEvent();
        GamePlayEventsManager.FireGoldPickupEvent();
        GamePlayEventsManager.FirePlayerKilledEvent();
        Host.Run(1.1f);
        Assert.True(GameObject.Find("SURVIVAL_RESULT_CANVAS").GetComponent<Canvas>().enabled);
        Assert.Equal("42", scene.coinsCount.text);
        Assert.Equal(42, PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS));

        survival.Result.MenuClicked();
        Host.Step();
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WaveNHasOnePlusTwoNEnemies()
    {
        SurvivalLayout survival = StartSurvival();
        Host.Run(12f);
        Assert.Equal(3, Soldiers());
        // The banner stays hidden until the last enemy of the wave is killed.
        KillEnemies(2);
        Assert.False(survival.Scene.bigText.enabled);
        KillEnemies(1);
        Assert.True(survival.Scene.bigText.enabled);

        // Wave 2 spawns 5 soldiers (1 + 2·2).
        Host.Run(16f);
        Assert.Equal("2", survival.Scene.waveNumberText.text);
        Assert.Equal(5, Soldiers());
        KillEnemies(4);
        Assert.False(survival.Scene.bigText.enabled);
        KillEnemies(1);
        Assert.Equal("You have survived\nwave 2", survival.Scene.bigText.text);
    }

    [Fact]
    public void BestScoresOnlyRiseAndTheGlobalBestOnlyWhenOneIsStored()
    {
        // The stored best of 2 is shown at once and is not lowered by waves 1 and 2; wave 3 raises
        // it to 3. The global best stays 0 because none was stored.
        PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_YOUR_BEST, 2);
        SurvivalLayout survival = StartSurvival();
        Assert.Equal("2", survival.Scene.yourBestScoreNumber.text);
        for (int wave = 1; wave <= 3; wave++)
        {
            Host.Run(3.1f);
            KillEnemies(1 + 2 * wave);
            Assert.Equal(wave < 3 ? 2 : 3, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_YOUR_BEST));
        }
        Assert.Equal("3", survival.Scene.yourBestScoreNumber.text);
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST));

        // Starting at index 3 means wave 4 has 9 enemies, which leaves the stored global best of 4
        // unchanged. Wave 5 has 11 enemies and raises it to 5.
        PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST, 4);
        survival = StartSurvival(3);
        Host.Run(3.1f);
        KillEnemies(9);
        Assert.Equal(4, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST));
        Host.Run(3.1f);
        KillEnemies(11);
        Assert.Equal(5, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST));
        Assert.Equal("5", survival.Scene.globalBestScoreNumber.text);
    }

    [Fact]
    public void RestartAdCounterCyclesAndShowsAnAdAtTwoUnlessAdsAreRemoved()
    {
        // The restart counter runs 1→4 and wraps to 0. An ad is shown only when the counter
        // reaches 2, and not after KEY_ADS_REMOVED is set at i = 5. Each restart resets the wave
        // index to 0 and routes through LoadingScene.
        SurvivalLayout survival = StartSurvival(3);
        Advertisement.Shown.Clear();
        var cycle = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 10; i++)
        {
            if (i == 5) PlayerPrefs.SetInt(UserDataManager.KEY_ADS_REMOVED, 1);
            survival.Result.RestartClicked();
            cycle.Add(PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_RESTARTED_COUNTER_FOR_ADS) + ":" + Advertisement.Shown.Count);
        }
        Assert.Equal(new[] { "1:0", "2:1", "3:1", "4:1", "0:1", "1:1", "2:1", "3:1", "4:1", "0:1" }, cycle);
        Assert.Equal(0, GameDataManager.getInstance().survivalWaveIndex);
        Host.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.StartsWith("Survival_", GameManager.getInstance().getSceneNameToLoad());
    }

    [Fact]
    public void AFinishedVideoResumesOneWaveBackNeverBelowZero()
    {
        SurvivalLayout survival = StartSurvival(2);
        Host.Run(2.1f);
        Assert.Equal("3", survival.Scene.waveNumberText.text);
        Advertisement.Shown.Clear();
        // No ad is recorded here, and the debug text ends with ", R: False".
        survival.Result.WatchVideoClicked();
        Assert.Empty(Advertisement.Shown);
        Assert.EndsWith(", R: False", survival.Scene.adsDebugText.text);

        // A skipped video changes nothing. A finished one reloads Survival_2, and the new scene
        // again shows wave 3, one below the wave that had been reached.
        Host.Send(survival.Result, "HandleShowResult", ShowResult.Skipped);
        Host.Send(survival.Result, "HandleShowResult", ShowResult.Finished);
        Host.Step();
        // Unity's overloaded equality makes a destroyed component compare equal to null.
        Assert.True(survival.Scene == null);
        Assert.Equal("Survival_2", SceneManager.GetActiveScene().name);
        survival = SurvivalLayout.Build(Enums.SceneName.Survival_2);
        Host.Run(2.1f);
        Assert.Equal("3", survival.Scene.waveNumberText.text);

        survival = StartSurvival(0);
        // At index 0 a finished video leaves the index at 0.
        Host.Send(survival.Result, "HandleShowResult", ShowResult.Finished);
        Assert.Equal(0, GameDataManager.getInstance().survivalWaveIndex);
    }
}
