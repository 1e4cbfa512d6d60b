/*
 * Runs the main menu scene. Start shifts buttons to suit the screen aspect, shows the saved coins
 * and volumes, and hangs the player object from the hook. It also picks a random background theme
 * and applies the saved language. When the GameManager flag shows no earlier try, it starts social
 * sign-in and ads initialization. Button handlers either move the follow camera to another fixed
 * target, start a game mode through GameManager, or pass purchases to the Purchaser on the same
 * GameObject. All visible text is rebuilt by updateSceneBylanguage from the PlayerPrefs key
 * selectedLanguage, which Start fills with ENG if it is empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Diagnostics;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// Also implements ISceneManager, through the three getters at the end of the class.
/// </summary>
public class MainMenu : MonoBehaviour, ISceneManager
{

    /// <summary>
    /// Can be left unset in the Inspector. Start then delays onAdsRemoved by 2 s, and onAdsRemoved
    /// finds the objects by name when the button reference is null.
    /// </summary>
    public GameObject removeAdsText;
    public GameObject removeAdsButton;
    public GameObject restorePurchases;
    public GameObject restorePurchasesButton;
    /// <summary>
    /// Coin counter colors, one per background theme. getMainBackgroundSprite applies the matching
    /// one.
    /// </summary>
    public Color orangeTextColor;
    public Color blueTextColor;
    public Color redTextColor;
    public Color greenTextColor;
    public Text coinsText;
    public GameObject PlayButton;
    public GameObject settingsButton;
    public GameObject backButton;
    public GameObject backButton2;
    public GameObject backButton3;
    public GameObject quitButton;

    public GameObject infoButton;

    public Text versionNumberText;
    public Text languageText;
    public Text musicText;
    public Text soundsText;
    public Text thanksText;
    public Text credits_game;
    public Text credits_illustrations;
    public Text credits_translation;
    public Text credits_music;

    public Text donateText;
    public Text rateText;

    public Text mode1Text;
    public Text mode2Text;
    public Text mode3Text;

    public Enums.BackgroundTheme selectedBackgroundTheme;

    public Animator janosikAnimator;
    public Animator soldier1Animator;
    public Animator soldier2Animator;

    public Image achievementButton;
    public Image leaderBoardButton;

    private string IOS_RATE_URL = "itms-apps://itunes.apple.com/app/idYOUR_IOS_APP_ID";
    /// <summary>
    /// Opened by RateButtonClicked.
    /// </summary>
    private string ANDROID_RATE_URL = "market://details?id=YOUR_ANDROID_APP_ID";

    private string storeUrl = "http://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID";


    [Header("Orange")]
    public Sprite mainBackgroundOrange;
    public Sprite treesOrange;
    public Sprite treesFarOrange;
    public Sprite treesVeryFarOrange;

    [Header("Blue")]
    public Sprite mainBackgroundBlue;
    public Sprite treesBlue;
    public Sprite treesFarBlue;
    public Sprite treesVeryFarBlue;

    [Header("Red")]
    public Sprite mainBackgroundRed;
    public Sprite treesRed;
    public Sprite treesFarRed;
    public Sprite treesVeryFarRed;

    [Header("Green")]
    public Sprite mainBackgroundGreen;
    public Sprite treesGreen;
    public Sprite treesFarGreen;
    public Sprite treesVeryFarGreen;

    [Header("Other..")]
    public GameObject hook;
    public Transform JanosikText;
    /// <summary>
    /// Found by the Player tag in Start and reparented under hook, so the player hangs from it in
    /// the menu.
    /// </summary>
    private GameObject player;
    private Animator playerAnimator;

    public Canvas mainMenuCanvas;
    public Canvas settingsCanvas;
    public Canvas modeSelectionCanvas;

    /// <summary>
    /// Views are switched by changing this script's target. PlayButtonClicked sets cameraTarget2,
    /// SettinsButtonClicked sets cameraTarget3, CreditsButtonClicked sets cameraTargetDown, and
    /// BackButtonClicked returns to cameraTarget1.
    /// </summary>
    public Camera2DFollow cameraFollowScript;
    public Transform cameraTarget1;
    public Transform cameraTarget2;
    public Transform cameraTarget3;
    public Transform cameraTargetDown;

    public Slider musicSlider;
    public Slider efxSlider;

    public Toggle effectsToggle;

    /// <summary>
    /// Taken from this GameObject in Start. Every purchase, price and donate handler calls through
    /// it, so the Purchaser component must sit next to this one.
    /// </summary>
    private Purchaser purchaser;

    public GameObject rateButton;
    public GameObject donateButton;

    public GameObject donate1Button;
    public GameObject donate2Button;
    public GameObject donate3Button;

    public SpriteRenderer gilotine;

    /// <summary>
    /// Counts taps on the version text. It is not saved, so it starts again at 0 each time the menu
    /// loads.
    /// </summary>
    private int versionClickCounter = 0;

    private ILeaderboard m_Leaderboard;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means the static event stops calling this
    /// menu once it is disabled or destroyed.
    /// </summary>
    private void OnEnable()
    {
        GUIEventsManager.onAdsRemoved += onAdsRemoved;
    }

    private void OnDisable()
    {
        GUIEventsManager.onAdsRemoved -= onAdsRemoved;
    }

    void Start()
    {
        // Runs first, so the buttons are already shifted before anything else sets up the menu.
        handleDisplayRatio();

        // GetInt returns 0 when the key is missing, so a new player sees 0 coins.
        coinsText.text = PlayerPrefs.GetInt(UserDataManager.KEY_TOTAL_COINS) + "";

        Invoke("RateUsPopup", 0.5f);

        versionNumberText.text = "ver. " + Application.version;

        // Resets the time scale so animations and the Invoke timers below run at normal speed,
        // even if the scene before the menu changed it.
        Time.timeScale = 1;


        this.purchaser = GetComponent<Purchaser>();
        GameManager.getInstance().setGameState(Enums.GameState.MENU);


        SoundManager.getInstance();

        //hook
        player = GameObject.FindGameObjectWithTag("Player");
        // The doHangDead trigger sets the hanging pose. Then the player and the title text both
        // become children of hook, so they move with it.
        playerAnimator = player.GetComponentInChildren<Animator>();
        playerAnimator.SetTrigger("doHangDead");

        player.transform.parent = hook.transform;
        JanosikText.SetParent(hook.transform);

        // The listeners are added before the saved volumes are assigned below. Setting a slider
        // value raises onValueChanged when the value changes, so restoring a volume also pushes it
        // into SoundManager and saves it again.
        musicSlider.onValueChanged.AddListener(delegate { musicValueChanged(); });
        efxSlider.onValueChanged.AddListener(delegate { efxValueChanged(); });
        // The effects toggle is optional; without it no visual-effects listener is added.
        if (effectsToggle != null)
        { effectsToggle.onValueChanged.AddListener(delegate { VisualEffectsActivated(effectsToggle); }); }

        // Saved volumes are restored only if the user has changed them before; otherwise the
        // sliders keep their Inspector values.
        if (UserDataManager.getInstance().wasMusicValueChanged())
        {
            musicSlider.value = UserDataManager.getInstance().getMusicVolume();
        }
        if (UserDataManager.getInstance().wasEfxValueChanged())
        {
            efxSlider.value = UserDataManager.getInstance().getEfxVolume();
        }

        // Every later read of this key goes through Enum.Parse, which throws unless the string is
        // a valid enum name. So an empty value is replaced with ENG before any of those reads.
        string actualLang = PlayerPrefs.GetString("selectedLanguage");
        if (actualLang == null || actualLang.Length == 0)
        {
            PlayerPrefs.SetString("selectedLanguage", Enums.Language.ENG.ToString());
        }
        showCanvas(settingsCanvas,false);

        // Random.Range with ints excludes the upper bound, so this yields one of the 4 themes.
        int randomTheme = Random.Range(0, 4);
        // The random int is cast straight to the enum. Any value outside the four switch cases
        // falls back to the orange sprites in the getters.
        selectedBackgroundTheme = (Enums.BackgroundTheme)randomTheme;
        updateBackgroundTheme();

        //remove ads
        if (PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED) == 1)
        {
            // If the text reference is not set yet, applying the removed state waits 2 s.
            if (removeAdsText != null)
            {
                onAdsRemoved();
            }
            else
            {
                Invoke("onAdsRemoved", 2);
            }
        }

        // The flag is stored on the GameManager instance, not on this component. Later menu loads
        // that see the same instance skip sign-in and ads initialization.
        if (GameManager.getInstance().initAuthenticationTry == false)
        {
            string gameId = "YOUR_UNITY_ADS_GAME_ID";
            startAuthentication();
            Advertisement.Initialize(gameId);
            GameManager.getInstance().initAuthenticationTry = true;
        }

        // Must run after the language default above, because it parses that key. It also reads the
        // ads-removed flag for the remove-ads label.
        updateSceneBylanguage();

        // The restore controls are hidden after updateSceneBylanguage has set their text, so the
        // text is ready if they are shown later.
        restorePurchases.SetActive(false);
        restorePurchasesButton.SetActive(false);
    }

    /// <summary>
    /// Saves the ads-removed flag, disables the remove-ads button and rebuilds the texts so the
    /// label reads as removed in the current language. It is reached directly from Start, by name
    /// through Invoke, or from the GUIEventsManager event.
    /// </summary>
    private void onAdsRemoved()
    {
        PlayerPrefs.SetInt(UserDataManager.KEY_ADS_REMOVED, 1);
        // The lookup by object name runs only when the button reference is null, and then it
        // replaces removeAdsText as well, even if that was set.
        if (removeAdsButton == null)
        {
            removeAdsButton = GameObject.Find("RemoveAdsButton");
            removeAdsText = GameObject.Find("RemoveAdsText");
        }
        removeAdsButton.GetComponent<Button>().interactable = false;
        updateSceneBylanguage();

    }

    public void privacyPolicyPressed()
    {
        Application.OpenURL("https://studio.example/privacy-policy-tloj/");
    }

    /// <summary>
    /// Computes ratio = (1.6 − aspect) / 0.3 from the camera's width/height aspect. Buttons move
    /// only when the screen is narrower than 1.6. Example: at 4:3 (aspect 1.333) the ratio is
    /// 0.889, so the play button moves −50·0.889/100 ≈ −0.44 world units on x. At 16:9 (1.78) the
    /// ratio is negative and nothing moves.
    /// </summary>
    private void handleDisplayRatio()
    {
        float realAspect = Camera.main.aspect;
        float ratio = 1.6f - realAspect;
        ratio = ratio / (0.3f);
        if (ratio > 0)
        {
            moveButton(PlayButton.GetComponent<RectTransform>(), (-50 * ratio / 100));
            moveButton(quitButton.GetComponent<RectTransform>(), (70 * ratio / 100));
            moveButton(settingsButton.GetComponent<RectTransform>(), (-80 * ratio / 100));
            moveButton(backButton.GetComponent<RectTransform>(), (80 * ratio / 100));
            moveButton(backButton2.GetComponent<RectTransform>(), (80 * ratio / 100));
            moveButton(backButton3.GetComponent<RectTransform>(), (-60 * ratio / 100));
            moveButton(achievementButton.GetComponent<RectTransform>(), (-80 * ratio / 100));
            moveButton(leaderBoardButton.GetComponent<RectTransform>(), (-80 * ratio / 100));
            moveButton(infoButton.GetComponent<RectTransform>(), (-80 * ratio / 100));

        }

        // This is a separate threshold from the one above. Below 1.4, for example at 4:3, the
        // sprite's color is replaced by black at 25% alpha.
        if (realAspect < 1.4)
        {
            gilotine.color = new Color(0, 0, 0, 0.25f);
        }

    }

    private void SetOffsetButtons(RectTransform button)
    {
    }

    private void updateBestDistance()
    {
    }

    /// <summary>
    /// Called by name through Invoke from Start, half a second after the scene starts.
    /// </summary>
    private void RateUsPopup()
    {
        PaperPlaneTools.RateBox.Instance.Show();
    }

    /// <summary>
    /// Moves the world position on x only, so xOffset is in world units, not canvas pixels.
    /// </summary>
    private void moveButton(RectTransform button, float xOffset)
    {
        button.position = new Vector2(button.position.x + xOffset, button.position.y);
    }

    #region AUTHENTICATION

    /// <summary>
    /// On success, the cached global best scores are refreshed. On failure nothing happens; the
    /// achievements and leaderboards buttons sign in again when pressed.
    /// </summary>
    void startAuthentication()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                onAuthenticationSuccess();
            }
        });
    }

    /// <summary>
    /// Asks each of two leaderboards for its single top all-time public score and stores it in
    /// PlayerPrefs when the reply arrives. A cached value is overwritten only by a valid, non-empty
    /// reply, so failed requests leave the last stored best in place.
    /// </summary>
    private void onAuthenticationSuccess()
    {
        PlayGamesPlatform.Instance.LoadScores(
            "YOUR_DISTANCE_LEADERBOARD_ID",
            LeaderboardStart.TopScores,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) =>
            {
                if (data.Valid && data.Scores.Length > 0)
                {
                    // Score values are long. The cast to int keeps only the low 32 bits if a score
                    // is ever outside the int range.
                    int global_score_distance = (int)data.Scores[0].value;
                    PlayerPrefs.SetInt("worldBestDistance", global_score_distance);
                }
            });

        PlayGamesPlatform.Instance.LoadScores(
            "YOUR_SURVIVAL_LEADERBOARD_ID",
            LeaderboardStart.TopScores,
            1,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            (data) =>
            {
                if (data.Valid && data.Scores.Length > 0)
                {
                    int global_score_SURVIVAL = (int)data.Scores[0].value;
                    PlayerPrefs.SetInt(UserDataManager.KEY_SURVIVAL_GLOBAL_BEST, global_score_SURVIVAL);
                }
            });
    }

    /// <summary>
    /// Takes the highest value among m_Leaderboard's loaded scores, starting from 0. It writes the
    /// result only when it is above 0. Example: scores 120, 340 and 90 store 340; all-zero or
    /// negative scores store nothing.
    /// </summary>
    private void DidLoadLeaderboard(bool result)
    {
        if (result)
        {
            int bestDistance = 0;
            foreach (var score in m_Leaderboard.scores)
            {
                if (score.value >= bestDistance)
                {
                    bestDistance = (int)score.value;
                }
            }

            if (bestDistance > 0)
            {
                PlayerPrefs.SetInt("worldBestDistance", bestDistance);
            }


        }
    }

    #endregion

    /// <summary>
    /// Swaps the sprite on each found object with each of the four layer tags.
    /// FindGameObjectsWithTag returns only active objects, so inactive layers keep their old
    /// sprite. Exactly one MainBackground object is expected.
    /// </summary>
    private void updateBackgroundTheme()
    {
        GameObject.FindGameObjectWithTag("MainBackground").GetComponent<SpriteRenderer>().sprite = getMainBackgroundSprite(selectedBackgroundTheme);

        List<GameObject> treeBackgroundsList = new List<GameObject>(GameObject.FindGameObjectsWithTag("TreesBackground"));
        foreach (GameObject treeBackground in treeBackgroundsList)
        {
            treeBackground.GetComponent<SpriteRenderer>().sprite = getTreesBackgroundSprite(selectedBackgroundTheme);
        }
        List<GameObject> treeFarBackgroundsList = new List<GameObject>(GameObject.FindGameObjectsWithTag("FarTreesBackground"));
        foreach (GameObject farTreeBackground in treeFarBackgroundsList)
        {
            farTreeBackground.GetComponent<SpriteRenderer>().sprite = getTreesFarBackgroundSprite(selectedBackgroundTheme);
        }
        List<GameObject> veryFarTreeBackgroundsList = new List<GameObject>(GameObject.FindGameObjectsWithTag("VeryFarTreesBackground"));
        foreach (GameObject veryFarTree in veryFarTreeBackgroundsList)
        {
            veryFarTree.GetComponent<SpriteRenderer>().sprite = getTreesVeryFarBackgroundSprite(selectedBackgroundTheme);
        }
    }

    /// <summary>
    /// Besides returning the sprite, this sets the coin text color. The default branch returns the
    /// orange sprite but leaves the color unchanged.
    /// </summary>
    private Sprite getMainBackgroundSprite(Enums.BackgroundTheme theme)
    {
        switch (theme)
        {
            case Enums.BackgroundTheme.Blue:
                coinsText.color = blueTextColor;
                return mainBackgroundBlue;
            case Enums.BackgroundTheme.Green:
                coinsText.color = greenTextColor;
                return mainBackgroundGreen;
            case Enums.BackgroundTheme.Red:
                coinsText.color = redTextColor;
                return mainBackgroundRed;
            case Enums.BackgroundTheme.Orange:
                coinsText.color = orangeTextColor;
                return mainBackgroundOrange;
            default:
                return mainBackgroundOrange;

        }
    }

    /// <summary>
    /// The same theme-to-sprite mapping for the near tree layer, with orange as the fallback.
    /// </summary>
    private Sprite getTreesBackgroundSprite(Enums.BackgroundTheme theme)
    {
        switch (theme)
        {
            case Enums.BackgroundTheme.Blue:
                return treesBlue;
            case Enums.BackgroundTheme.Green:
                return treesGreen;
            case Enums.BackgroundTheme.Red:
                return treesRed;
            case Enums.BackgroundTheme.Orange:
                return treesOrange;
            default:
                return treesOrange;
        }
    }

    /// <summary>
    /// The same mapping for the far tree layer.
    /// </summary>
    private Sprite getTreesFarBackgroundSprite(Enums.BackgroundTheme theme)
    {
        switch (theme)
        {
            case Enums.BackgroundTheme.Blue:
                return treesFarBlue;
            case Enums.BackgroundTheme.Green:
                return treesFarGreen;
            case Enums.BackgroundTheme.Red:
                return treesFarRed;
            case Enums.BackgroundTheme.Orange:
                return treesFarOrange;
            default:
                return treesFarOrange;
        }
    }

    /// <summary>
    /// The same mapping for the very far tree layer.
    /// </summary>
    private Sprite getTreesVeryFarBackgroundSprite(Enums.BackgroundTheme theme)
    {
        switch (theme)
        {
            case Enums.BackgroundTheme.Blue:
                return treesVeryFarBlue;
            case Enums.BackgroundTheme.Green:
                return treesVeryFarGreen;
            case Enums.BackgroundTheme.Red:
                return treesVeryFarRed;
            case Enums.BackgroundTheme.Orange:
                return treesVeryFarOrange;
            default:
                return treesVeryFarOrange;
        }
    }

    public void RemoveAdsPressed()
    {
        purchaser.RemoveAds();
    }

    /// <summary>
    /// Two timers follow the click: the trigger is cleared at 0.3 s, then the wiki page opens at
    /// 0.5 s.
    /// </summary>
    public void JanosikPressed()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_JANOSIK_CLICKED);
        janosikAnimator.SetTrigger("clicked");
        SoundManager.getInstance().PlayRandomSound(SoundManager.getInstance().hurtSounds);
        Invoke("ResetJanosik", 0.3f);
        Invoke("openJanosikWiki", 0.5f);
    }

    private void openJanosikWiki()
    {
        // Only ENG, SK and PL have their own page; any other language keeps the English URL set
        // above.
        Enums.Language selectedLanguage = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
        string wikiUrl = "https://en.wikipedia.org/wiki/Juraj_J%C3%A1no%C5%A1%C3%ADk";
        switch (selectedLanguage)
        {
            case Enums.Language.ENG:
                wikiUrl = "https://en.wikipedia.org/wiki/Juraj_J%C3%A1no%C5%A1%C3%ADk";
                break;
            case Enums.Language.SK:
                wikiUrl = "https://sk.wikipedia.org/wiki/Juraj_J%C3%A1no%C5%A1%C3%ADk";
                break;
            case Enums.Language.PL:
                wikiUrl = "https://pl.wikipedia.org/wiki/Juraj_J%C3%A1no%C5%A1%C3%ADk";
                break;
        }

        Application.OpenURL(wikiUrl);
    }

    /// <summary>
    /// An Animator trigger that was never used stays set and can fire later, so clearing it after
    /// 0.3 s keeps one click to one reaction.
    /// </summary>
    private void ResetJanosik()
    {
        janosikAnimator.ResetTrigger("clicked");
    }
    /// <summary>
    /// The game state is set before the scene load so the loaded scene sees the chosen mode.
    /// </summary>
    public void CampaignButtonClicked()
    {
        GameManager.getInstance().setGameState(Enums.GameState.CAMPAIGN);
        GameManager.getInstance().LoadScene(Enums.SceneName.LevelSelectionScene, false);
    }

    public void RunnerButtonClicked()
    {
        GameManager.getInstance().setGameState(Enums.GameState.INFINITE_RUNNER);
        GameManager.getInstance().LoadScene(Enums.SceneName.RunnerScene, true);

    }

    public void SurvivalButtonClicked()
    {
        GameManager.getInstance().setGameState(Enums.GameState.SURVIVAL);
        // Resetting the wave index makes each survival run start from the first wave.
        GameDataManager.getInstance().survivalWaveIndex = 0;
        GameManager.getInstance().LoadScene(Enums.SceneName.CharacterScene, true);
    }

    public void PlayButtonClicked()
    {
        cameraFollowScript.target = cameraTarget2;
    }
    public void SettinsButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_SETTING_CLICKED);
        cameraFollowScript.target = cameraTarget3;
    }
    public void BackButtonClicked()
    {
        cameraFollowScript.target = cameraTarget1;
    }
    /// <summary>
    /// Prices are refreshed on the way to the credits view, before ShowDonatesButtons checks
    /// product data.
    /// </summary>
    public void CreditsButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_SHOW_CREDITS);
        this.purchaser.updatePrices();
        cameraFollowScript.target = cameraTargetDown;
    }

    /// <summary>
    /// Each donate button appears only when its product data is loaded. The general donate button
    /// hides as soon as any one of them appears, and stays visible when none has data.
    /// </summary>
    public void ShowDonatesButtons()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_SHOW_DONATES_CLICKED);
        if (purchaser.hasProductData(Purchaser.donate1))
        {
            donate1Button.SetActive(true);
            donateButton.SetActive(false);
        }

        if (purchaser.hasProductData(Purchaser.donate2))
        {
            donate2Button.SetActive(true);
            donateButton.SetActive(false);
        }

        if (purchaser.hasProductData(Purchaser.donate3))
        {
            donate3Button.SetActive(true);
            donateButton.SetActive(false);
        }
    }
    public void Donate1ButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_DONATE_CLICKED);
        purchaser.Donate1();
    }

    public void Donate2ButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_DONATE2_CLICKED);
        purchaser.Donate2();
    }

    public void Donate3ButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_DONATE3_CLICKED);
        purchaser.Donate3();
    }
    public void LogoClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_LOGO_CLICKED);
        Application.OpenURL("https://studio.example/");
    }

    public void RestorePurchases()
    {
        purchaser.RestorePurchases();

    }

    public void InfoButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_INFO_CLICKED);
    }

    /// <summary>
    /// The trigger is cleared after 0.25 s, the same pattern as ResetJanosik.
    /// </summary>
    public void soldier1ButtonClicked()
    {
        soldier1Animator.SetTrigger("doFun1");
        Invoke("soldier1Reset", 0.25f);
    }

    public void soldier2ButtonClicked()
    {
        soldier2Animator.SetTrigger("doFun1");
        Invoke("soldier2Reset", 0.25f);
    }

    private void soldier1Reset()
    {
        soldier1Animator.ResetTrigger("doFun1");
    }

    private void soldier2Reset()
    {
        soldier2Animator.ResetTrigger("doFun1");
    }

    /// <summary>
    /// When the player is not signed in, this signs in first. The cached best scores are refreshed
    /// and the achievements UI opens only if sign-in succeeds; a failed sign-in shows nothing.
    /// </summary>
    public void AchievementsButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_ACHIEVEMENTS_CLICKED);
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.ShowAchievementsUI();
        }
        else
        {

            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    onAuthenticationSuccess();
                    Social.ShowAchievementsUI();
                }
            });
        }
    }

    /// <summary>
    /// The same sign-in-then-show flow as AchievementsButtonClicked, for the leaderboard UI.
    /// </summary>
    public void LeaderboardsButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_LEADERBOARDS_CLICKED);
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {

            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    onAuthenticationSuccess();
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    /// <summary>
    /// realtimeSinceStartup counts seconds since the app launched and ignores timeScale, so the
    /// whole session is added, not just the time in the menu. Example: 540 s adds 9 minutes. The
    /// process is killed 0.25 s later.
    /// </summary>
    public void QuitButtonClicked()
    {
        float playingMinutes = Time.realtimeSinceStartup / 60;
        UserDataManager.getInstance().AddTotalPlayingMinutes(playingMinutes);
        Invoke("onQuit", 0.25f);
    }

    public void RateButtonClicked()
    {
        MyAnalytics.SimpleEvent(MyAnalytics.EVENT_RATE_APP_CLICKED);
        Application.OpenURL(ANDROID_RATE_URL);
    }

    /// <summary>
    /// Steps back through the language enum and wraps around. It casts the index, so the enum
    /// values must run from 0 to count−1. Example: with three languages, index 0 wraps to 2.
    /// </summary>
    public void LanguageLeftButtonClicked()
    {
        int langLength = System.Enum.GetValues(typeof(Enums.Language)).Length;
        Enums.Language selectedLanguage = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
        int selectedLangInt = (int)selectedLanguage;
        selectedLangInt--;
        if (selectedLangInt < 0)
        {
            selectedLangInt = langLength - 1;
        }
        Enums.Language newLang = (Enums.Language)selectedLangInt;
        onLanguageSelected(newLang);
    }

    /// <summary>
    /// Steps forward with wraparound. Example: with three languages, index 2 wraps to 0.
    /// </summary>
    public void LanguageRightButtonClicked()
    {
        int langLength = System.Enum.GetValues(typeof(Enums.Language)).Length;
        Enums.Language selectedLanguage = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
        int selectedLangInt = (int)selectedLanguage;
        selectedLangInt++;
        if (selectedLangInt >= langLength)
        {
            selectedLangInt = 0;
        }
        Enums.Language newLang = (Enums.Language)selectedLangInt;
        onLanguageSelected(newLang);
    }

    /// <summary>
    /// The value is saved first because updateSceneBylanguage reads the key again instead of taking
    /// a parameter.
    /// </summary>
    private void onLanguageSelected(Enums.Language language)
    {
        PlayerPrefs.SetString("selectedLanguage", language.ToString());
        updateSceneBylanguage();
    }

    /// <summary>
    /// The tenth tap and every later one set the cheat flag in PlayerPrefs and change the version
    /// label.
    /// </summary>
    public void VersionClicked()
    {
        versionClickCounter++;
        if (versionClickCounter > 9)
        {
            PlayerPrefs.SetInt(UserDataManager.KEY_CHEAT, 1);
            versionNumberText.text = "Debug";
        }
    }

    /// <summary>
    /// Reads the key again when it fires, so a language chosen within the 0.5 s delay is the one
    /// sent.
    /// </summary>
    private void DelayedLanguageEvent()
    {
        Enums.Language actualLanguage = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
        GUIEventsManager.FireLanguageChangedEvent(actualLanguage);
    }

    /// <summary>
    /// The labels start from English defaults. For a language not in the switch, the language name
    /// stays empty and the credits, donate, rate and thanks texts keep whatever they showed before.
    /// </summary>
    private void updateSceneBylanguage()
    {
        Enums.Language actualLanguage = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
        // The event fires now and again after 0.5 s through DelayedLanguageEvent, so listeners
        // that subscribe within that time still receive the language. GameDataManager is created
        // first, so its font follows the language on the first menu too.
        GameDataManager.getInstance();
        GUIEventsManager.FireLanguageChangedEvent(actualLanguage);
        Invoke("DelayedLanguageEvent", 0.5f);
        UnityEngine.Debug.LogWarning("FireLanguageChangedEvent: " + actualLanguage);
        UnityEngine.Font actualFont = GameDataManager.getInstance().getActualFont();

        string languageName = string.Empty;
        string musicName = "Music";
        string soundsName = "Sounds";
        string mode1 = "Story";
        string mode2 = "Runner";
        string mode3 = "Survival";
        string removeAdsName = "Remove ads";
        string restorePurchasesName = "Restore\npurchases";
        // onAdsRemoved saves this flag before it calls here, so the label switches to the removed
        // wording right away.
        bool adsRemoved = PlayerPrefs.GetInt(UserDataManager.KEY_ADS_REMOVED) == 1;

        switch (actualLanguage)
        {
            case Enums.Language.ENG:
                languageName = "English";
                musicName = "Music";
                soundsName = "Sounds";
                mode1 = "Story";
                mode2 = "Runner";
                mode3 = "Survival";

                credits_game.text = "Game:";
                credits_illustrations.text = "Illustrations:";
                credits_translation.text = "Translation to Polish:";
                credits_music.text = "Music:";
                donateText.text = "Donate";
                removeAdsName = adsRemoved ? "Ads removed" : "Remove ads";
                restorePurchasesName = "Restore\npurchases";
                rateText.text = "Rate";
                thanksText.text = "Thank you";

                break;
            case Enums.Language.SK:
                languageName = "Slovenský";
                musicName = "Hudba";
                soundsName = "Zvuky";
                mode1 = "Príbeh";
                mode2 = "Na koni";
                mode3 = "Prežitie";

                credits_game.text = "Hra:";
                credits_illustrations.text = "Ilustrácie:";
                credits_translation.text = "Preklad do poľštiny:";
                credits_music.text = "Hudba:";
                donateText.text = "Prispieť";
                rateText.text = "Ohodnotiť";
                thanksText.text = "Ďakujem";
                removeAdsName = adsRemoved ? "Reklamy odstránené" : "Odstrániť reklamy";
                restorePurchasesName = "Obnoviť\nnákupy";

                break;
            case Enums.Language.PL:
                languageName = "Polski";
                musicName = "Muzyka";
                soundsName = "Dźwięki";
                mode1 = "Fabuła";
                mode2 = "Na koniu";
                mode3 = "Przetrwanie";

                credits_game.text = "Gra:";
                credits_illustrations.text = "Ilustracje:";
                credits_translation.text = "Tłumaczenie na język polski:";
                credits_music.text = "Muzyka:";
                donateText.text = "Podarować";
                rateText.text = "Oceniać";
                thanksText.text = "Dziękuję";
                removeAdsName = adsRemoved ? "Reklamy zostały usunięte" : "Usuń reklamy";
                restorePurchasesName = "Przywróć\nzakupy";

                break;
            default:

                break;

        }

        languageText.text = languageName;
        musicText.text = musicName;
        soundsText.text = soundsName;
        mode1Text.text = mode1;
        mode2Text.text = mode2;
        mode3Text.text = mode3;
        // Both objects must carry a Text component. removeAdsText may be one found by name in
        // onAdsRemoved.
        restorePurchases.GetComponent<Text>().text = restorePurchasesName;
        removeAdsText.GetComponent<Text>().text = removeAdsName;

        // Only the donate and rate labels take the language's font; when it is null they keep
        // their current font.
        if (actualFont != null)
        {
            donateText.font = actualFont;
            rateText.font = actualFont;
        }
    }

    /// <summary>
    /// Ends the process directly. QuitButtonClicked calls it by name 0.25 s after saving the
    /// playing time.
    /// </summary>
    private void onQuit()
    {
        Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// Applies the slider value to the music source right away and saves it. It also runs when
    /// Start restores a saved value.
    /// </summary>
    void musicValueChanged()
    {
        SoundManager.getInstance().musicSource.volume = musicSlider.value;
        UserDataManager.getInstance().setMusicVolume(musicSlider.value);
    }

    /// <summary>
    /// One slider sets the volume of all three effect sources and saves that value.
    /// </summary>
    void efxValueChanged()
    {
        SoundManager.getInstance().efxSource.volume = efxSlider.value;
        SoundManager.getInstance().efxSourceConstantPitch.volume = efxSlider.value;
        SoundManager.getInstance().efxSourceLoops.volume = efxSlider.value;
        UserDataManager.getInstance().setEfxVolume(efxSlider.value);
    }

    /// <summary>
    /// Reads the field rather than the parameter; Start passes that same toggle, so both give the
    /// same state.
    /// </summary>
    void VisualEffectsActivated(Toggle change)
    {
        GameManager.getInstance().setUseVisualEffects(this.effectsToggle.isOn);
    }

    private void showCanvas(Canvas canvas, bool visible)
    {
    }

    /// <summary>
    /// The three ISceneManager getters: the theme picked in Start, no initial checkpoint, and a
    /// coin threshold of 0.
    /// </summary>
    public Enums.BackgroundTheme getThemeColor()
    {
        return selectedBackgroundTheme;
    }

    public CheckpointGillotine getInitialCheckpoint()
    {
        return null;
    }

    public int getMinEarnedCoinsFor5Stars()
    {
        return 0;
    }

}
