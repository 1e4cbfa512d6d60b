/*
 * Walks through the campaign scenes in the test host: level selection, loading, character
 * customization, the cutscene, and a level's failed, completed and pause popups. The constructor
 * registers the LevelFlowLayout builders, and PlayLevel registers the level builder for each
 * index. Each test writes PlayerPrefs before StartGame first touches the managers. It then fires
 * events or presses buttons and steps frames so scene loads complete, and it checks texts, saved
 * prefs and the active scene. Most scene changes pass through LoadingScene, so tests check
 * getSceneNameToLoad as well as the active scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : GameTest
{
    /// <summary>
    /// Runs for every test, because xUnit creates a new instance of the class for each one.
    /// </summary>
    public LevelFlowTests()
    {
        GameHost.Scenes["LevelSelectionScene"] = LevelFlowLayout.LevelSelection;
        GameHost.Scenes["LoadingScene"] = LevelFlowLayout.Loading;
        GameHost.Scenes["CharacterScene"] = LevelFlowLayout.Character;
        GameHost.Scenes["CutsceneScene"] = LevelFlowLayout.Cutscene;
    }

    /// <summary>The managers as the main menu leaves them: data loaded, language chosen.</summary>
    private static void StartGame(int coins = 0, Enums.Language language = Enums.Language.ENG)
    {
        // Written before the managers are first touched below, so the managers are created with
        // these values already saved.
        PlayerPrefs.SetInt(UserDataManager.KEY_TOTAL_COINS, coins);
        PlayerPrefs.SetString(UserDataManager.KEY_LANGUAGE, language.ToString());
        GameManager.getInstance();
        GameDataManager.getInstance();
        SoundManager.getInstance();
        // A step lets the managers start before the language event is fired to them.
        Host.Step();
        GUIEventsManager.FireLanguageChangedEvent(language);
    }

    /// <summary>Goes from the chosen level through the loading scene into the level.</summary>
    private void PlayLevel(int index)
    {
        // The index is zero-based, so index 5 registers and loads "Level6".
        GameHost.Scenes["Level" + (index + 1)] = LevelFlowLayout.Level;
        PlayerPrefs.SetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX, index);
        GameManager.getInstance().LoadActualCampaignLevel(false);
        // A tenth of a second is enough to pass through the loading scene into the level.
        Host.Run(0.1f);
        Assert.Equal("Level" + (index + 1), SceneManager.GetActiveScene().name);
    }

    private static void CompleteLevel(int coins)
    {
        // Fires one pickup per coin, then completion, so the level records exactly the given
        // number of coins.
        for (int i = 0; i < coins; i++) GamePlayEventsManager.FireGoldPickupEvent();
        GamePlayEventsManager.FireLevelCompletedEvent();
    }

    private static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key never written.
    /// </summary>
    private static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    private static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    [Fact]
    public void LevelSelectionBrowsesUnlockedLevelsWithStarsAndContinues()
    {
        // Saves the maximum available index as 1, so only the first two levels can be browsed.
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX, 1);
        StartGame(language: Enums.Language.SK);
        UserDataManager.getInstance().setStarsReached(1, 3);
        Load("LevelSelectionScene");
        Host.Step();
        var selection = Find<LevelSelectionScene>("LevelSelection");

        // Expects the Slovak name and labels because StartGame chose SK.
        Assert.Equal(("Les 1", "1", "Späť", "Pokračovať"), (selection.levelName.text, selection.levelNumber.text, selection.backLabel.text, selection.continueLabel.text));
        Assert.False(selection.previousLevelButton.interactable);
        Assert.True(selection.nextLevelButton.interactable);

        selection.onNextLevelButtonPressed();

        Assert.Equal(("Les 2", "2"), (selection.levelName.text, selection.levelNumber.text));
        // Moving to the next level saves the selected index right away.
        Assert.Equal(1, Pref(UserDataManager.KEY_SELECTED_LEVEL_INDEX));
        Assert.False(selection.nextLevelButton.interactable);
        Assert.True(selection.previousLevelButton.interactable);
        // setStarsReached(1, 3) gives the second level three stars: coin 3 shows the normal colour
        // and coin 4 the disabled one.
        Assert.Equal(Color.yellow, selection.coin3.color);
        Assert.Equal(Color.black, selection.coin4.color);

        selection.onContinueButtonPressed();
        Host.Step();
        Assert.Equal("LoadingScene", ActiveScene);
        Assert.Equal("Level2", GameManager.getInstance().getSceneNameToLoad());
    }

    [Fact]
    public void SelectedLevelIndexIsCappedAtTheLastLevel()
    {
        // 25 is past the 20 levels built by LevelFlowLayout, so the selection must clamp to the
        // last one.
        PlayerPrefs.SetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX, 25);
        StartGame();
        Load("LevelSelectionScene");
        Host.Step();

        var selection = Find<LevelSelectionScene>("LevelSelection");
        Assert.Equal(("Forest 20", "20"), (selection.levelName.text, selection.levelNumber.text));
    }

    [Fact]
    public void LoadingShowsLabelAndBarThenLoadsThePendingScene()
    {
        StartGame(language: Enums.Language.PL);
        // The true argument routes the load through LoadingScene. Two steps are needed to enter it
        // and start its Loading component.
        GameManager.getInstance().LoadScene(Enums.SceneName.LevelSelectionScene, true);
        Host.Step();
        Host.Step();
        var loading = Find<Loading>("Loading");
        Transform bar = loading.blackProgress.transform;

        Assert.Equal("Ładowanie...", loading.LoadingText.text);
        Assert.Equal("LoadingScene", ActiveScene);
        // One more frame must both move the bar and finish loading the pending scene.
        Host.Step();
        Assert.True(bar.localScale.x < 1f);
        Assert.Equal("LevelSelectionScene", ActiveScene);
    }

    [Fact]
    public void CharacterCustomizationSpendsAndRefundsXPAndContinuesToTheLevel()
    {
        // Saves 1 XP and 250 coins. At 100 coins per XP, 250 coins give 250 / 100 = 2 more, for
        // the 3 available XP shown.
        PlayerPrefs.SetInt(UserDataManager.KEY_GAINED_MAGIC_POWER, 1);
        PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, 1);
        PlayerPrefs.SetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX, 3);
        StartGame(coins: 250);
        GameManager.getInstance().setGameState(Enums.GameState.CAMPAIGN);
        Load("CharacterScene");
        Host.Step();
        var scene = Find<CharacterCustomizationScene>("SCENE_MANAGER");
        var skill = Find<SkillController>("AxeSpeed");

        Assert.Equal("You have 250 coins = +2 XP points (100 coins = 1 XP)", scene.XPFromCoinsText.text);
        Assert.Equal("Available XP points: 3", scene.availableXPText.text);

        // One press spends one point, saves AXE_SPEED_points as 1 and fires the glow animator's
        // start trigger once.
        skill.PlusButtonPressed();
        Assert.Equal("Available XP points: 2", scene.availableXPText.text);
        Assert.EndsWith(": 1/5", skill.skillInfoText.text);
        Assert.Equal(1, Pref("AXE_SPEED_points"));
        Assert.Equal(new[] { "start" }, scene.axeGlowAnimator.Triggers);

        skill.MinusButtonPressed();
        Assert.Equal("Available XP points: 3", scene.availableXPText.text);
        Assert.Equal(0, Pref("AXE_SPEED_points"));

        // The selected index is 3, so continuing queues Level4 behind the loading scene.
        scene.ContinueButtonPressd();
        Host.Step();
        Assert.Equal("LoadingScene", ActiveScene);
        Assert.Equal("Level4", GameManager.getInstance().getSceneNameToLoad());
    }

    [Fact]
    public void SkillIncrementUsesXPThenCoinsAndClampsWithoutSaving()
    {
        PlayerPrefs.SetInt(UserDataManager.KEY_AVAILABLE_XP, 1);
        PlayerPrefs.SetInt("JUMP_POWER_points", 5);
        StartGame(coins: 250);
        GameDataManager data = GameDataManager.getInstance();

        // The first increment uses the saved XP, going from 1 to 0 while the coins stay at 250.
        // The second has no XP left and costs 100 coins, going from 250 to 150.
        GUIEventsManager.FireSkillIncrementEvent(Enums.Skill.AXE_SPEED);
        Assert.Equal((0, 250), (Pref(UserDataManager.KEY_AVAILABLE_XP), Pref(UserDataManager.KEY_TOTAL_COINS)));
        GUIEventsManager.FireSkillIncrementEvent(Enums.Skill.AXE_SPEED);
        Assert.Equal((0, 150), (Pref(UserDataManager.KEY_AVAILABLE_XP), Pref(UserDataManager.KEY_TOTAL_COINS)));
        Assert.Equal(2, Pref("AXE_SPEED_points"));

        // JUMP_POWER is already at 5, the maximum shown as "/5", so it stays at 5.
        GUIEventsManager.FireSkillIncrementEvent(Enums.Skill.JUMP_POWER);
        Assert.Equal(5, data.skill_jump_power.points_actual);
        // Decrementing a skill at 0 leaves it at 0 and saves no key for it.
        GUIEventsManager.FireSkillDecrementEvent(Enums.Skill.IMMORTALITY);
        Assert.Equal(0, data.skill_immortality.points_actual);
        Assert.False(PlayerPrefs.HasKey("IMMORTALITY_points"));
    }

    [Fact]
    public void CutsceneShowsTextsThenLeavesOrAdvancesTheLevel()
    {
        StartGame(language: Enums.Language.SK);
        // The Level1 component is added directly to the current scene; after a short run the test
        // expects the cutscene to be showing its Slovak texts.
        new GameObject("Level1").AddComponent<Level1>().cutsceneData = new CutsceneData
        {
            texts = new[] { "Once", "Then" }, textsSK = new[] { "Raz", "Potom" }, textsPL = new[] { "Raz PL", "Potem" },
        };
        Host.Run(0.05f);
        var cutscene = Find<CutsceneSceneManager>("Cutscene");
        Assert.Equal("Raz", cutscene.mainText.text);

        cutscene.NextButtonPressed();
        Assert.Equal("Potom", cutscene.mainText.text);
        // Paging between texts leaves the selected level unchanged.
        Assert.Equal(0, Pref(UserDataManager.KEY_SELECTED_LEVEL_INDEX));
        cutscene.PreviousButtonPressed();
        Assert.Equal("Raz", cutscene.mainText.text);
        // Going back from the first text leaves for level selection.
        cutscene.PreviousButtonPressed();
        Host.Step();
        Assert.Equal("LevelSelectionScene", ActiveScene);

        Load("CutsceneScene");
        Host.Step();
        cutscene = Find<CutsceneSceneManager>("Cutscene");
        // Going forward past the last text advances the selected index to 1. It also records a
        // level_complete analytics event for index 0 and queues Level2 behind the loading scene.
        cutscene.NextButtonPressed();
        cutscene.NextButtonPressed();
        Host.Step();
        Assert.Equal(1, Pref(UserDataManager.KEY_SELECTED_LEVEL_INDEX));
        Assert.Equal(0, UnityEngine.Analytics.Analytics.RecordedEvents.Single(e => e.name == "level_complete").data["level_index"]);
        Assert.Equal("LoadingScene", ActiveScene);
        Assert.Equal("Level2", GameManager.getInstance().getSceneNameToLoad());
    }

    [Fact]
    public void LevelFailedBuysLifeWatchesVideoRestartsAndLeaves()
    {
        StartGame(coins: 60);
        PlayLevel(5);
        var failed = Find<LevelFailedController>("LevelFailed");
        Canvas canvas = failed.GetComponent<Canvas>();
        SoundManager sound = SoundManager.getInstance();

        // The texts fill in at once (60 collected, 50 per life), but the canvas is enabled only
        // after about one second.
        GamePlayEventsManager.FireNoMoreLifesEvent();
        Assert.Equal(("Collected: 60", "Spend 50 coins"), (failed.collectedCoinsText.text, failed.lifeCostText.text));
        Assert.False(canvas.enabled);
        Host.Run(1.05f);
        Assert.True(canvas.enabled);
        // The background takes the level's Blue theme set by LevelFlowLayout.Level.
        Assert.Equal(GameDataManager.getInstance().blueColor, failed.background.color);

        // Buying a life costs 50 coins, 60 − 50 = 10, and gives one life.
        failed.BuyLifePressed();
        Assert.False(canvas.enabled);
        Assert.Equal(10, Pref(UserDataManager.KEY_TOTAL_COINS));
        Assert.Equal(1, GameDataManager.getInstance().getLifesLeft());
        Assert.Contains(sound.coins, sound.efxSource.Played);

        GamePlayEventsManager.FireNoMoreLifesEvent();
        Host.Run(1.05f);
        // The ad result is set before the press so the video counts as finished; the saved flag
        // key uses the zero-based index 5.
        Advertisement.TestOnlySetNextShowResult(ShowResult.Finished);
        failed.WatchAddPressed();
        Assert.False(canvas.enabled);
        Assert.Equal(1, Pref("level_5_video_watched"));

        // A restart reloads Level6 directly, without the loading scene, and counts one restart.
        failed.RestartPressed();
        Host.Step();
        Assert.Equal("Level6", ActiveScene);
        Assert.Equal(1, Pref("level_5_restarts"));
        // Another step lets the reloaded level's objects start before they are looked up.
        Host.Step();
        Find<LevelFailedController>("LevelFailed").MainMenuPressed();
        Host.Step();
        Assert.Equal("MainMenuScene", ActiveScene);
    }

    [Theory]
    [InlineData(49, false)]
    [InlineData(50, true)]
    public void LifeCanBeBoughtOnlyWithFiftyCoins(int coins, bool buyable)
    {
        StartGame(coins);
        PlayLevel(0);

        GamePlayEventsManager.FireNoMoreLifesEvent();

        // The buy button is enabled only from 50 coins up: 49 leaves it disabled.
        Assert.Equal(buyable, Find<LevelFailedController>("LevelFailed").buyLifeButton.interactable);
    }

    [Fact]
    public void LevelCompletedCountsStarsSavesProgressAndContinues()
    {
        // Index 5 is the highest unlocked level, so completing it unlocks index 6.
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX, 5);
        StartGame(coins: 100);
        PlayLevel(5);
        var completed = Find<LevelCompletedController>("LevelCompleted");
        SoundManager sound = SoundManager.getInstance();

        CompleteLevel(12);
        Assert.True(completed.GetComponent<Canvas>().enabled);
        // The popup first shows 12 earned and the 100 total from before the level.
        Assert.Equal(("x 12", "x 100", "Level completed"), (completed.coinsEarnedTxt.text, completed.coinsTotalTxt.text, completed.levelCompletedLabel.text));
        // After counting, the total reads 100 + 12 = 112.
        Host.Run(3.5f);

        Assert.Equal("x 112", completed.totalCoinsCounter.GetComponent<Text>().text);
        // 12 coins against the target of 20 give 3 stars, the same as 11 in the star theory. So
        // coin 3 animates, coin 4 does not, the win sound plays three times and the pitch ends at
        // 0.85 + 0.06 × 2 = 0.97.
        Assert.Equal(new[] { "start" }, completed.coin3Animator.Triggers);
        Assert.Empty(completed.coin4Animator.Triggers);
        Assert.Equal(3, sound.efxSourceConstantPitch.Played.Count(clip => clip == sound.winSound));
        Assert.Equal(0.85f + 0.06f * 2, sound.efxSourceConstantPitch.pitch, 3);
        Assert.Equal("Very Good", completed.resultText.text);
        Assert.Equal(3, UserDataManager.getInstance().getStarsReached(5));
        Assert.Equal(112, Pref(UserDataManager.KEY_TOTAL_COINS));
        Assert.Equal((6, 6), (Pref(UserDataManager.KEY_SELECTED_LEVEL_INDEX), Pref(UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX)));
        // Completing the newest level grants magic power; the replay test below expects none.
        Assert.Equal(1, Pref(UserDataManager.KEY_GAINED_MAGIC_POWER));

        completed.ContinuePressed();
        Host.Step();
        Assert.Equal("CharacterScene", ActiveScene);
        // After a completed level, continuing goes to CharacterScene with Level7 queued.
        Assert.Equal("Level7", GameManager.getInstance().getSceneNameToLoad());
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 1)]
    [InlineData(6, 2)]
    [InlineData(11, 3)]
    [InlineData(16, 4)]
    [InlineData(20, 5)]
    public void StarsComeFromCoinsAgainstTheLevelTarget(int coins, int stars)
    {
        StartGame();
        PlayLevel(2);

        CompleteLevel(coins);
        // 0.3 s is enough for the stars to be saved.
        Host.Run(0.3f);

        Assert.Equal(stars, UserDataManager.getInstance().getStarsReached(2));
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheUnlockedLevelAndGrantsNoMagicPower()
    {
        PlayerPrefs.SetInt(UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX, 8);
        StartGame();
        PlayLevel(1);

        CompleteLevel(0);
        Host.Run(0.3f);

        // Replaying index 1 selects index 2 but keeps the maximum at 8, since 8 is already past
        // it.
        Assert.Equal((2, 8), (Pref(UserDataManager.KEY_SELECTED_LEVEL_INDEX), Pref(UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX)));
        Assert.Equal(0, Pref(UserDataManager.KEY_GAINED_MAGIC_POWER));
    }

    [Fact]
    public void PauseFreezesResumesRespawnsCheatsAndLeaves()
    {
        // The saved cheat flag makes the cheat button active when the level starts.
        PlayerPrefs.SetInt(UserDataManager.KEY_CHEAT, 1);
        StartGame();
        PlayLevel(5);
        var pause = Find<PauseController>("Pause");
        Canvas canvas = pause.GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        Assert.True(pause.cheatButton.activeSelf);
        Assert.Equal(GameDataManager.getInstance().blueColor, pause.background.GetComponent<Image>().color);

        pause.pauseClicked();
        // Pausing shows the canvas, sets the time scale to 0 and marks the game paused.
        Assert.Equal((true, 0f, true), (canvas.enabled, Time.timeScale, GameManager.getInstance().isGamePaused()));
        Assert.Equal("Game paused", pause.gamePausedLabel.text);

        int respawns = 0;
        // Counts respawn events through a delegate that is removed right after the click, so the
        // count is exactly 1.
        GUIEventsManager.RespawnEventDelegate onRespawn = () => respawns++;
        GUIEventsManager.onRespawn += onRespawn;
        pause.RespawnClicked();
        GUIEventsManager.onRespawn -= onRespawn;
        Assert.Equal(1, respawns);
        Assert.Equal((false, 1f, false), (canvas.enabled, Time.timeScale, GameManager.getInstance().isGamePaused()));

        pause.LevelCompltedCheat();
        Assert.True(Find<Canvas>("LevelCompleted").enabled);

        // Runs 0.6 s so playing time builds up. Pausing and then leaving must restore a time scale
        // of 1, save the playing minutes and go through LoadingScene to the main menu.
        Host.Run(0.6f);
        pause.pauseClicked();
        pause.MainMenuClicked();
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(PlayerPrefs.GetFloat("level_5_playingMinutes") > 0f);
        Assert.Equal("LoadingScene", ActiveScene);
        Assert.Equal("MainMenuScene", GameManager.getInstance().getSceneNameToLoad());
    }
}
