/*
 * Shows the level-completed popup when GamePlayEventsManager raises its level-completed event. It
 * logs playing time and analytics, fills the coin texts and labels, and shows the canvas. After a
 * short delay it rates the level from 0 to 5 stars by coins earned. A chain of Invoke calls then
 * plays each star animation and sound, followed by the result word and its sounds, while a Counter
 * runs the coin total up. The delayed step also stores the stars, moves the selected level index
 * on by one and raises the highest unlocked index when needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompletedController : MonoBehaviour {

	public Image background;

	public Text coinsEarnedTxt;
	public Text coinsTotalTxt;

	/// <summary>
	/// Counts from the total before this level up to the total after it while the stars play; see
	/// onLevelCompletedWithDelay.
	/// </summary>
	public Counter totalCoinsCounter;

	public Text levelCompletedLabel;
	public Text coinsEarnedLabel;
	public Text totalCoinslabel;
	public Text menuLabel;
	public Text continuelabel;

	private Canvas completedLevelCanvas;

	private ISceneManager sceneManager;

	/// <summary>
	/// Hashed once, so every SetTrigger call on the result word and the five coin animators uses
	/// the same "start" trigger without hashing the string again.
	/// </summary>
	private readonly int anim_start = Animator.StringToHash ("start");


	// RESULT TEXT
	private string resultTextWord;
	/// <summary>
	/// Written by getStarsCount and read later by the delayed star and sound calls, so it must be
	/// set before ShowResultStars and PlayResultSound run.
	/// </summary>
	private int starsCount;
	public Text resultText;
	public Animator resultTextAnimator;

	// STARS ACTIVATOR

	public Animator coin1Animator;
	public Animator coin2Animator;
	public Animator coin3Animator;
	public Animator coin4Animator;
	public Animator coin5Animator;

	/// <summary>
	/// Seconds between stars: star k starts at k times this value. The same value also sets the
	/// counter length and the delay before the result word.
	/// </summary>
	private float starDuration = 0.5f;

	/// <summary>
	/// Pitch of the first star sound; each later star adds pitchStep, so stars 1 to 5 play at 0.85,
	/// 0.91, 0.97, 1.03 and 1.09.
	/// </summary>
	private float startPitch = 0.85f;
	private float pitchStep = 0.06f;

	private Enums.Language language;
	private Font font;
	private int starIndex;

	/// <summary>
	/// Caches the scene manager and hides the popup until the event fires. Language and font are
	/// read only here, so the popup uses the values from scene start.
	/// </summary>
	void Start () {
		sceneManager = GameObject.Find ("SCENE_MANAGER").GetComponent<ISceneManager>();
		completedLevelCanvas = GetComponent<Canvas>();
		completedLevelCanvas.enabled = false;

		language = GameDataManager.getInstance().getActualLanguage();
		font = GameDataManager.getInstance().getActualFont();
	}
		
	/// <summary>
	/// The event is static, so the handler is removed on disable to stop calls into a disabled or
	/// destroyed controller.
	/// </summary>
	void OnEnable()
	{
		GamePlayEventsManager.onLevelCompleted += onLevelCompleted;
	}
	void OnDisable()
	{
		GamePlayEventsManager.onLevelCompleted -= onLevelCompleted;
	}


	/// <summary>
	/// Picks the word for the cached language and star count. A count outside 0 to 5, or any other
	/// language, leaves resultTextWord unchanged, which is null on the first run.
	/// </summary>
	void PrepareResultText (int starsCount) {
		switch (language) {					
		case Enums.Language.ENG:
			switch (starsCount) {
			case 0:
				resultTextWord = "Miserable";
				break;
			case 1:
				resultTextWord = "Poor";
				break;
			case 2:
				resultTextWord = "Good";
				break;
			case 3:
				resultTextWord = "Very Good";
				break;
			case 4:
				resultTextWord = "Perfect!";
				break;
			case 5:
				resultTextWord = "Excelent!!!";
				break;
			}					
			break;
		case Enums.Language.SK:
			switch (starsCount) {
			case 0:
				resultTextWord = "Biedne";
				break;
			case 1:
				resultTextWord = "Slabo";
				break;
			case 2:
				resultTextWord = "Dobre";
				break;
			case 3:
				resultTextWord = "Veľmi dobre";
				break;
			case 4:
				resultTextWord = "Perfektne!";
				break;
			case 5:
				resultTextWord = "Excelentne!!!";
				break;
			}						
			break;
		case Enums.Language.PL:
			switch (starsCount) {
			case 0:
				resultTextWord = "Ledwie";
				break;
			case 1:
				resultTextWord = "Slabo";
				break;
			case 2:
				resultTextWord = "Dobrze";
				break;
			case 3:
				resultTextWord = "Bardzo dobrze";
				break;
			case 4:
				resultTextWord = "Doskonale!";
				break;
			case 5:
				resultTextWord = "Świetnie!!!";
				break;
			}						
			break;
		}					

		// The word appears 1.25 s after the last star starts. With 3 stars: 1.25 + 0.5 * 3 = 2.75
		// s, while the last star starts at 1.5 s.
		float inThisTime = 1.25f + starDuration * starsCount;

		// Invoke finds methods by name, so renaming a target such as ShowResultText silently stops
		// the call; this holds for every Invoke in this class.
		Invoke ("ShowResultText", inThisTime);
	}

	void ShowResultText() {
		resultText.text = resultTextWord;
		resultTextAnimator.SetTrigger (anim_start);

		// The sound follows the word's trigger by 0.35 s: with 3 stars that is 2.75 + 0.35 = 3.1 s
		// after the delayed step.
		Invoke ("PlayResultSound", 0.35f);
	}

	void PlayResultSound () {
		SoundManager.getInstance().PlaySound(SoundManager.getInstance().moneybagSound, true);

		// The money bag sound plays for any result; the coins sound is added only for 2 or more
		// stars.
		if(starsCount > 1)
			SoundManager.getInstance().PlaySound(SoundManager.getInstance().coins, true);
	}

	/// <summary>
	/// percentage is coins earned / minimum for 5 stars. 5 stars need at least that
	/// minimum, so exactly 1.0 gives 5. Example: 12 of 20 = 0.6 gives 3, and 0.1 or less gives 0.
	/// This also writes the starsCount field.
	/// </summary>
	int getStarsCount(float percentage) {
		// Each band excludes its lower bound, so exactly 0.75 gives 3, not 4, and exactly 0.5
		// gives 2. A NaN fails every test and gives 0.
		this.starsCount = 0;
		if(percentage >= 1)
			this.starsCount = 5;
		else if (percentage > 0.75f) {			
			this.starsCount = 4;			
		} else if (percentage > 0.50f) {			
			this.starsCount = 3;			
		} else if (percentage > 0.25) {			
			this.starsCount = 2;			
		} else if (percentage > 0.1f) {				
			this.starsCount = 1;	
		}
		return starsCount;
	}

	/// <summary>
	/// Converts seconds since the scene loaded into minutes (90 s becomes 1.5) and adds them to the
	/// selected level's stored total.
	/// </summary>
	void addPlayingTime() {
		float timeSinceLevelLoad = Time.timeSinceLevelLoad;
		float gamePlayMinutes = timeSinceLevelLoad / 60; 

		Debug.Log("Playing minutes added: " + gamePlayMinutes);

		int actualLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);

		UserDataManager.getInstance ().AddPlayingMinutesInLevel (actualLevelIndex, gamePlayMinutes);
	}

	/// <summary>
	/// Runs in two steps. This part logs time and analytics, fills the texts and shows the popup at
	/// once; stars, sounds and saving follow after the Invoke delay.
	/// </summary>
	void onLevelCompleted() {
		addPlayingTime();
		MyAnalytics.LevelCompleted ();


		background.color = GameDataManager.getInstance().actualColor;


		int coinsEarnedInLevel = GameDataManager.getInstance ().getCoinsEarnedInLevel ();		
		// The stored total already includes this level's coins, so subtracting gives the total
		// before the level: a total of 50 with 12 earned shows x 38, and the counter later climbs
		// to 50.
		int totalCoinsStart = GameDataManager.getInstance().getCoinsTotal() - coinsEarnedInLevel;

		Debug.Log("LCC totalCoinsStart: " + totalCoinsStart);
				
		coinsEarnedTxt.text = "x " + coinsEarnedInLevel; 
		coinsTotalTxt.text = "x " + totalCoinsStart;

		updateTextByLanguage ();

		// Make new pop up screen appear of level completed with info: coins collected
		completedLevelCanvas.enabled = true;

		// Waits 0.2 s when coins were earned and 0.1 s otherwise before starting the star step.
		float waitTime = coinsEarnedInLevel > 0 ? 0.2f : 0.1f;
		Invoke ("onLevelCompletedWithDelay", waitTime);
	}

	/// <summary>
	/// Sets all five labels for the cached language, then applies the cached font to each of them
	/// whatever the language.
	/// </summary>
	void updateTextByLanguage () {
		switch (language) {
		case Enums.Language.ENG:
			levelCompletedLabel.text = "Level completed";
			coinsEarnedLabel.text = "Coins earned:";
			totalCoinslabel.text = "Total coins:"; 
			menuLabel.text = "Menu"; 
			continuelabel.text = "Continue"; 
			break;
		case Enums.Language.SK:
			levelCompletedLabel.text = "Level prejdený";
			coinsEarnedLabel.text = "Nazbierané mince:";
			totalCoinslabel.text = "Mince dokopy:"; 
			menuLabel.text = "Menu"; 
			continuelabel.text = "Pokračovať"; 
			break;
		case Enums.Language.PL:
			levelCompletedLabel.text = "Poziom ukończony";
			coinsEarnedLabel.text = "Zarobione monety:";
			totalCoinslabel.text = "Całkowita ilość monet:"; 
			menuLabel.text = "Menu"; 
			continuelabel.text = "Kontynuować"; 
			break;
		}		

		levelCompletedLabel.font = font;
		coinsEarnedLabel.font = font;
		totalCoinslabel.font = font;
		menuLabel.font = font;
		continuelabel.font = font;
	}

	void onLevelCompletedWithDelay() {
		int coinsEarnedInLevel = GameDataManager.getInstance ().getCoinsEarnedInLevel ();		
		int totalCoinsStart = GameDataManager.getInstance().getCoinsTotal() - coinsEarnedInLevel;

		// Fraction of the 5-star minimum that was reached: 12 coins against a minimum of 20 gives
		// 0.6 and 3 stars. With a minimum of zero, float division gives Infinity (5 stars) when
		// any coins were earned, or NaN (0 stars) when none were.
		float percentage = ((float)coinsEarnedInLevel) / (float)sceneManager.getMinEarnedCoinsFor5Stars();
		this.starsCount = getStarsCount(percentage);
				
		// The counter runs one star slot longer than the stars: with 3 stars, 0.5 + 3 * 0.5 = 2 s,
		// which is 0.5 s after the third star starts.
		float startsAnimationTime = starDuration + starsCount * starDuration;
		totalCoinsCounter.startCounter(totalCoinsStart, totalCoinsStart+coinsEarnedInLevel, startsAnimationTime, true);

		ShowResultStars ();

		PrepareResultText (starsCount);

		int selectedLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);

		// Completing level index 5 sets the magic power flag. If the player is signed in to Google
		// Play Games, it also reports the achievement at 100; the achievement sound plays only
		// when the report succeeds.
		if (selectedLevelIndex == 5) {
			PlayerPrefs.SetInt (UserDataManager.KEY_GAINED_MAGIC_POWER, 1);

			if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated()) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID", 100, (bool success) => {							
					if(success) 						
						SoundManager.getInstance().PlayAchievementSound();						
				});
			}
		}

		// Stars are stored under the completed level's index before that index is incremented, so
		// these lines must stay in this order.
		UserDataManager.getInstance().setStarsReached (selectedLevelIndex, starsCount);
		selectedLevelIndex++;
		PlayerPrefs.SetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX, selectedLevelIndex);

		int maxLevelAvailable = PlayerPrefs.GetInt (UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX);
		// The highest unlocked index only grows; replaying an earlier level leaves it unchanged.
		if (selectedLevelIndex > maxLevelAvailable) {
			PlayerPrefs.SetInt (UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX, selectedLevelIndex);
		} 
	}

	/// <summary>
	/// Schedules one call per earned star at 0.5 s steps. With 0 stars nothing is scheduled, and
	/// only the result word follows.
	/// </summary>
	void ShowResultStars () {

		if (starsCount > 0) {
			Invoke ("ShowCoinStar1", starDuration);
		}
		if(starsCount > 1) {
			Invoke ("ShowCoinStar2", starDuration * 2);
		}
		if(starsCount > 2) {
			Invoke ("ShowCoinStar3", starDuration * 3);
		}
		if(starsCount > 3) {
			Invoke ("ShowCoinStar4", starDuration * 4);
		}
		if(starsCount > 4) {
			Invoke ("ShowCoinStar5", starDuration * 5);
		}
	}

	void PlayStarSound () {
		// starIndex is never reset, so the pitch keeps rising from wherever the previous call left
		// it.
		SoundManager.getInstance().PlaySound(SoundManager.getInstance().winSound, startPitch + pitchStep * starIndex);
		starIndex++;
	}

	/// <summary>
	/// Each ShowCoinStar method starts its own coin animator and plays the star sound 0.3 s later,
	/// so star k is heard at k * 0.5 + 0.3 s.
	/// </summary>
	void ShowCoinStar1 () {
		coin1Animator.SetTrigger(anim_start);
		Invoke ("PlayStarSound", 0.3f);
	}

	void ShowCoinStar2 () {
		coin2Animator.SetTrigger(anim_start);
		Invoke ("PlayStarSound", 0.3f);
	}

	void ShowCoinStar3 () {
		coin3Animator.SetTrigger(anim_start);
		Invoke ("PlayStarSound", 0.3f);
	}

	void ShowCoinStar4 () {
		coin4Animator.SetTrigger(anim_start);
		Invoke ("PlayStarSound", 0.3f);
	}

	void ShowCoinStar5 () {
		coin5Animator.SetTrigger(anim_start);
		Invoke ("PlayStarSound", 0.3f);
	}

	/// <summary>
	/// Once the delayed step has run, the selected index in PlayerPrefs points one past the
	/// completed level.
	/// </summary>
	public void ContinuePressed(){	
		GameManager.getInstance().LoadActualCampaignLevel(true);
	}

	public void MainMenuPressed(){
		GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, false);		
	}	
}
