/*
 * Checks the launch path, the main menu and its buttons, sound and analytics against the GameTest
 * host. Each test loads scenes and moves simulated time with Host.Step or Host.Run. It then calls
 * menu handlers directly and reads the results from PlayerPrefs, the active scene, recorded
 * analytics and the fake platform, purchase and URL logs. Menu() is the shared entry point, and
 * its single step matters because the menu fills its texts, theme and sliders in Start. Assertions
 * such as a launch count of 1 or a cheat flag of 0 expect every test to begin with no saved prefs.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The start, the main menu and what hangs off it, sound and analytics.</summary>
public class MenuTests : GameTest
{
    /// <summary>Loads the main menu and runs the frame of its Starts.</summary>
    private static MainMenu Menu()
    {
        Load("MainMenuScene");
        // Stepping one frame runs the Start methods of the freshly loaded scene; without it the
        // texts, theme and sliders checked by callers would still be unset.
        Host.Step();
        return GameObject.Find("MainMenu").GetComponent<MainMenu>();
    }

    /// <summary>
    /// True if any analytics event recorded so far has this name; it does not count them, so an
    /// event recorded twice still just passes.
    /// </summary>
    private static bool Recorded(string eventName)
    {
        return Analytics.RecordedEvents.Any(e => e.name == eventName);
    }

    [Fact]
    public void StartLoadsMainMenuCountsLaunchAndActivatesPlayGames()
    {
        Load("InitScene");
        // InitScene on its own reaches the main menu within 0.2 s of simulated time, counting the
        // launch and making the Play Games platform the active social platform on the way.
        Host.Run(0.2f);

        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_GAME_STARTED_COUNT));
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);

        // The logo scene is registered with the host as a factory that builds its object, so
        // loading it by name creates a LogoScene component.
        GameHost.Scenes["LogoScene"] = () => new GameObject("LogoScene").AddComponent<LogoScene>();
        Load("LogoScene");
        // After 0.9 s the logo still shows, and by 1.1 s it has handed over to the main menu.
        Host.Run(0.9f);
        Assert.Equal("LogoScene", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        // The launch count is still 1, so passing through the logo does not count another launch.
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_GAME_STARTED_COUNT));
    }

    [Fact]
    public void MainMenuShowsThemeCoinsVersionAndKeepsChosenLanguage()
    {
        // Saved before the menu loads, so the coin text filled in Start shows 42.
        PlayerPrefs.SetInt(UserDataManager.KEY_TOTAL_COINS, 42);
        MainMenu menu = Menu();

        // This first menu uses the Blue theme, and the background and very far trees take the
        // matching blue sprites.
        Assert.Equal(Enums.BackgroundTheme.Blue, menu.getThemeColor());
        Assert.Same(menu.mainBackgroundBlue, GameObject.Find("MainBackground").GetComponent<SpriteRenderer>().sprite);
        Assert.Same(menu.treesVeryFarBlue, GameObject.Find("VeryFarTrees").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal("42", menu.coinsText.text);
        Assert.Equal("ver. " + Application.version, menu.versionNumberText.text);
        Assert.Equal("English", menu.languageText.text);

        // From English the right button moves to Slovak and saves the "SK" code at once, which is
        // why a reload keeps it.
        menu.LanguageRightButtonClicked();
        Assert.Equal("SK", PlayerPrefs.GetString(UserDataManager.KEY_LANGUAGE));
        Assert.Equal("Slovenský", menu.languageText.text);

        // A reload shows that the language label, the translated mode label and the Slovak font
        // all come from the saved code in Start, not from the earlier click.
        menu = Menu();
        Assert.Equal("Slovenský", menu.languageText.text);
        Assert.Equal("Príbeh", menu.mode1Text.text);
        Assert.Same(GameDataManager.getInstance().slovakFont, menu.donateText.font);
    }

    [Fact]
    public void FirstMenuOfALaunchTakesTheSavedLanguagesFontAndOneOfTheFourThemes()
    {
        // Saved before the first menu, so the font is chosen from the stored language with no
        // click involved.
        PlayerPrefs.SetString(UserDataManager.KEY_LANGUAGE, "SK");
        MainMenu menu = Menu();
        Assert.Same(GameDataManager.getInstance().slovakFont, menu.donateText.font);
        // Twenty reloads must each give a defined BackgroundTheme value; a theme outside the enum
        // would fail IsDefined.
        for (int i = 0; i < 20; i++) Assert.True(System.Enum.IsDefined(typeof(Enums.BackgroundTheme), Menu().getThemeColor()));
    }

    [Fact]
    public void LanguageButtonsWrapAround()
    {
        MainMenu menu = Menu();

        // The language list wraps: left from English, the first entry, lands on Polish, the last,
        // and right from Polish returns to English.
        menu.LanguageLeftButtonClicked();
        Assert.Equal("PL", PlayerPrefs.GetString(UserDataManager.KEY_LANGUAGE));
        Assert.Equal("Polski", menu.languageText.text);

        menu.LanguageRightButtonClicked();
        Assert.Equal("ENG", PlayerPrefs.GetString(UserDataManager.KEY_LANGUAGE));
        Assert.Equal("English", menu.languageText.text);
    }

    [Fact]
    public void SettingsSetAndSaveVolumesToggleEffectsAndMoveCamera()
    {
        MainMenu menu = Menu();
        SoundManager sound = SoundManager.getInstance();
        // The settings camera target is moved to a known spot so the camera move can be checked
        // against it.
        menu.cameraTarget3.position = new Vector3(12, -3, 0);

        menu.SettinsButtonClicked();
        // The camera reaches the target after a frame; only x and y are compared, since the cast
        // to Vector2 drops z.
        Host.Step();
        Assert.Equal(new Vector2(12, -3), (Vector2)Camera.main.transform.position);
        Assert.True(Recorded("Click_settings"));

        // Setting slider and toggle values fires their change handlers, which push the volume to
        // the sound sources, save it and switch effects off in GameManager.
        menu.musicSlider.value = 0.3f;
        menu.efxSlider.value = 0.6f;
        menu.effectsToggle.isOn = false;

        Assert.Equal(0.3f, sound.musicSource.volume);
        Assert.Equal(0.3f, UserDataManager.getInstance().getMusicVolume());
        // Music has one source, while the effects volume drives all three effect sources: plain,
        // constant pitch and loops.
        Assert.All(new[] { sound.efxSource, sound.efxSourceConstantPitch, sound.efxSourceLoops }, s => Assert.Equal(0.6f, s.volume));
        Assert.Equal(0.6f, UserDataManager.getInstance().getEfxVolume());
        Assert.False(GameManager.getInstance().getUseEffects());
    }

    [Fact]
    public void SavedVolumeIsAppliedOnlyWhenChanged()
    {
        // Only the music volume is saved, so the menu applies it to its slider and the music
        // source. The effects slider keeps its default of 1, and the effects value stays marked
        // unchanged.
        UserDataManager.getInstance().setMusicVolume(0.2f);
        MainMenu menu = Menu();

        Assert.Equal(0.2f, menu.musicSlider.value);
        Assert.Equal(0.2f, SoundManager.getInstance().musicSource.volume);
        Assert.Equal(1f, menu.efxSlider.value);
        Assert.False(UserDataManager.getInstance().wasEfxValueChanged());
    }

    [Fact]
    public void MenuExtrasOpenLinksPromptRatingReactToClicksAndAddPlayingMinutes()
    {
        // The rating prompt's count is read first so the check is relative to whatever it already
        // holds; it must rise by exactly one within 0.5 s of the menu appearing.
        int prompts = PaperPlaneTools.RateBox.Instance.ShownCount;
        MainMenu menu = Menu();
        Host.Run(0.5f);
        Assert.Equal(prompts + 1, PaperPlaneTools.RateBox.Instance.ShownCount);

        menu.RateButtonClicked();
        menu.LogoClicked();
        menu.privacyPolicyPressed();
        menu.JanosikPressed();
        menu.soldier1ButtonClicked();
        // The Janosik and soldier clicks set their animators' triggers, and the last clip on the
        // plain effects source is the first hurt sound.
        Assert.Contains("clicked", menu.janosikAnimator.Triggers);
        Assert.Contains("doFun1", menu.soldier1Animator.Triggers);
        Assert.Same(SoundManager.getInstance().hurtSounds[0], SoundManager.getInstance().efxSource.Played.Last());
        // Running 0.6 s before the check lets links that open after a delay be included. The list
        // must hold exactly these four in click order, so the soldier click opens none.
        Host.Run(0.6f);
        Assert.Equal(new[]
        {
            "market://details?id=YOUR_ANDROID_APP_ID", "https://studio.example/",
            "https://studio.example/privacy-policy-tloj/", "https://en.wikipedia.org/wiki/Juraj_J%C3%A1no%C5%A1%C3%ADk",
        }, Application.OpenedUrls);
        Assert.True(Recorded("Click_rate_app") && Recorded("Click_logo") && Recorded("Click_janosik"));

        // The expected figure is realtime since startup over 60, so 30 s gives 0.5; the quit
        // handler saves this same value.
        float minutes = Time.realtimeSinceStartup / 60;
        menu.QuitButtonClicked();
        // Cancelling the scheduled onQuit stops the invoked quit from running once the test goes
        // on.
        menu.CancelInvoke("onQuit");
        // Compared to four decimals because a little real time passes between reading the clock
        // here and the handler saving it.
        Assert.Equal(minutes, PlayerPrefs.GetFloat(UserDataManager.TOTAL_PLAYING_MINUTES), 4);
    }

    [Fact]
    public void CheatIsEnabledFromTheTenthVersionClick()
    {
        MainMenu menu = Menu();
        // Nine clicks leave the cheat off and the version label untouched; the tenth turns it on
        // and relabels the version as Debug.
        for (int i = 0; i < 9; i++) menu.VersionClicked();
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_CHEAT));
        Assert.StartsWith("ver. ", menu.versionNumberText.text);

        menu.VersionClicked();
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_CHEAT));
        Assert.Equal("Debug", menu.versionNumberText.text);
    }

    [Fact]
    public void PlayGamesSignInCachesWorldBestsButtonsShowUIAndProgressIsReported()
    {
        // The fake platform is signed in and given one score per leaderboard before the menu
        // loads, so the menu's Start finds them and stores them as world bests.
        PlayGamesPlatform.Instance.localUser.Authenticate(null);
        PlayGamesPlatform.Instance.ReportScore(1234, "YOUR_DISTANCE_LEADERBOARD_ID", null);
        PlayGamesPlatform.Instance.ReportScore(17, "YOUR_SURVIVAL_LEADERBOARD_ID", null);
        MainMenu menu = Menu();
        Assert.Equal(1234, PlayerPrefs.GetInt(UserDataManager.KEY_WORLD_BEST_DISTANCE));
        Assert.Equal(17, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST));

        // A gold pickup followed by a completed level sets the first coin achievement to 100 and
        // posts 1 to the story coins leaderboard, with the achievement sound on the constant pitch
        // source.
        GamePlayEventsManager.FireGoldPickupEvent();
        GamePlayEventsManager.FireLevelCompletedEvent();
        Assert.Equal(100.0, PlayGamesPlatform.Instance.Achievements[GPGSIds.achievement_first_coin_earned]);
        Assert.Equal(1, PlayGamesPlatform.Instance.BestScores[GPGSIds.leaderboard_coins_earned_in_story_mode]);
        Assert.Same(SoundManager.getInstance().achievementSound, SoundManager.getInstance().efxSourceConstantPitch.Played.Last());

        // ShownUI keeps the calls in order: the achievements view first, then the leaderboards
        // view, each listing what was reported.
        menu.AchievementsButtonClicked();
        menu.LeaderboardsButtonClicked();
        Assert.Contains(GPGSIds.achievement_first_coin_earned + " 100%", PlayGamesPlatform.Instance.ShownUI[0]);
        Assert.Contains("YOUR_DISTANCE_LEADERBOARD_ID best 1234", PlayGamesPlatform.Instance.ShownUI[1]);
        Assert.True(Recorded("Click_achievements") && Recorded("Click_leaderboards"));
    }

    [Fact]
    public void WorldBestIsCachedOnlyFromValidLeaderboard()
    {
        // The survival leaderboard gets no score here. Its cached best of 9 must therefore
        // survive, the distance best must still be cached, and no error may be logged.
        PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST, 9);
        PlayGamesPlatform.Instance.localUser.Authenticate(null);
        PlayGamesPlatform.Instance.ReportScore(500, "YOUR_DISTANCE_LEADERBOARD_ID", null);

        Menu();

        Assert.Equal(500, PlayerPrefs.GetInt(UserDataManager.KEY_WORLD_BEST_DISTANCE));
        Assert.Equal(9, PlayerPrefs.GetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PurchasesAreDeclinedUntilLetThroughThenAdsAreRemoved()
    {
        MainMenu menu = Menu();
        Button removeAds = menu.removeAdsButton.GetComponent<Button>();
        Text removeAdsLabel = menu.removeAdsText.GetComponent<Text>();

        // Credits followed by the donate button swap the single donate button for the three amount
        // buttons.
        menu.CreditsButtonClicked();
        menu.ShowDonatesButtons();
        Assert.True(menu.donate1Button.activeSelf && menu.donate2Button.activeSelf && menu.donate3Button.activeSelf);
        Assert.False(menu.donateButton.activeSelf);
        Assert.True(Recorded("Show_Credits") && Recorded("Click_show_donates"));

        // Purchases are declined by default. No donation event is recorded, ads are not removed,
        // and the remove ads button keeps its label and stays clickable.
        menu.Donate1ButtonClicked();
        menu.RemoveAdsPressed();
        menu.RestorePurchases();
        Assert.False(Recorded("donate_succesfull"));
        Assert.Equal(0, PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED));
        Assert.True(removeAds.interactable);
        Assert.Equal("Remove ads", removeAdsLabel.text);

        // Each call lets only the next purchase succeed, so it is called again before
        // RemoveAdsPressed.
        UnityPurchasing.TestOnlyLetNextPurchaseThrough();
        menu.Donate2ButtonClicked();
        Assert.True(Recorded("donate_succesfull"));

        UnityPurchasing.TestOnlyLetNextPurchaseThrough();
        menu.RemoveAdsPressed();
        // A completed ad removal disables the button, relabels it and saves the flag.
        Assert.False(removeAds.interactable);
        Assert.Equal("Ads removed", removeAdsLabel.text);
        Assert.Equal(1, PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED));
    }

    [Fact]
    public void ModeButtonsGoToTheirScenes()
    {
        // Campaign goes straight to level selection, while runner and survival pass through the
        // loading scene with the target scene name stored in GameManager.
        Menu().CampaignButtonClicked();
        Host.Step();
        Assert.Equal("LevelSelectionScene", SceneManager.GetActiveScene().name);
        Assert.Equal(Enums.GameState.CAMPAIGN, GameManager.getInstance().getGameState());

        Menu().RunnerButtonClicked();
        Host.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("RunnerScene", GameManager.getInstance().getSceneNameToLoad());
        Assert.Equal(Enums.GameState.INFINITE_RUNNER, GameManager.getInstance().getGameState());

        // A non-zero wave index is set first, to show that entering survival resets it to 0.
        GameDataManager.getInstance().survivalWaveIndex = 3;
        Menu().SurvivalButtonClicked();
        Host.Step();
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal("CharacterScene", GameManager.getInstance().getSceneNameToLoad());
        Assert.Equal(Enums.GameState.SURVIVAL, GameManager.getInstance().getGameState());
        Assert.Equal(0, GameDataManager.getInstance().survivalWaveIndex);
    }

    [Fact]
    public void SoundPlaysSongsEffectsAndLoops()
    {
        SoundManager sound = SoundManager.getInstance();
        // One frame starts the first song, and running half a second past its length starts a
        // second one.
        Host.Step();
        Assert.Single(sound.musicSource.Played);
        Host.Run(sound.musicSource.Played[0].length + 0.5f);
        Assert.Equal(2, sound.musicSource.Played.Count);

        sound.PlaySound(sound.attackSound);
        sound.PlayAchievementSound();
        Assert.Same(sound.attackSound, sound.efxSource.Played.Last());
        Assert.Same(sound.achievementSound, sound.efxSourceConstantPitch.Played.Last());

        // Loop sounds play on their own source, which StopLoopSound halts.
        sound.StartLoopSound(sound.chainSound);
        Assert.True(sound.efxSourceLoops.isPlaying);
        Assert.Same(sound.chainSound, sound.efxSourceLoops.Played.Last());
        sound.StopLoopSound();
        Assert.False(sound.efxSourceLoops.isPlaying);
    }

    [Fact]
    public void MusicNeverRepeatsTheLastSong()
    {
        SoundManager sound = SoundManager.getInstance();
        // 1200 s in 0.5 s steps plays many songs. Each neighbouring pair is compared by reference,
        // so the same clip twice in a row fails.
        Host.Run(1200f, 0.5f);

        var played = sound.musicSource.Played;
        Assert.True(played.Count > 10);
        for (int i = 1; i < played.Count; i++) Assert.NotSame(played[i - 1], played[i]);
    }

    [Fact]
    public void AnalyticsRecordLevelStartAndCompletionWithDeaths()
    {
        // The saved level index 2 must appear in both level events.
        PlayerPrefs.SetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX, 2);
        // Getting the instance first makes sure the data manager exists before the level object
        // starts.
        GameDataManager.getInstance();
        new GameObject("Level").AddComponent<CampaignLevelData>();
        Host.Step();
        // Single also checks that the level start is recorded exactly once.
        Assert.Equal(2, Analytics.RecordedEvents.Single(e => e.name == "level_start").data["level_index"]);

        // One player death before completion must show up as a deaths_count of 1.
        GamePlayEventsManager.FirePlayerKilledEvent();
        MyAnalytics.LevelCompleted();
        var complete = Analytics.RecordedEvents.Single(e => e.name == "level_complete").data;
        Assert.Equal(2, complete["level_index"]);
        Assert.Equal(1, complete["deaths_count"]);
    }
}
