/*
 * Shows the out-of-lives popup when GamePlayEventsManager raises its no-more-lives event. It reads
 * the coin total, allows buying a life only when the total covers LIFE_COST, sets the localized
 * texts, and shows the tinted canvas one second later. From there the player can restart, open the
 * main menu, buy a life or watch a rewarded video. Each of these first updates a per-level counter
 * or the playing time through UserDataManager. Buying a life and finishing the video both hide the
 * canvas and raise a GUIEventsManager event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelFailedController : MonoBehaviour {
	
	public Image background;
	public Button buyLifeButton;
	public Button watchAddbutton;
	public Text lifeCostText;
	public Text collectedCoinsText;

	public Text noMoreLivesLabel;
	public Text menuLabel;
	public Text spendCoinsText;
	public Text watchVideoLabel;	
	public Text restartLabel;	
	public Text toGetLifeLabel;	
	

	private Canvas failedLevelCanvas;

	/// <summary>
	/// The canvas starts hidden and is shown only by onNoMoreLivesWithDelay.
	/// </summary>
	void Start () {
		failedLevelCanvas = GetComponent<Canvas>();
		failedLevelCanvas.enabled = false;
	}

	void OnEnable()
	{
		GamePlayEventsManager.onNoMoreLifes += onNoMoreLives;
	}
	void OnDisable()
	{
		GamePlayEventsManager.onNoMoreLifes -= onNoMoreLives;
	}

	/// <summary>
	/// The ENG case sets only the collected and cost texts, while SK and PL also set four labels.
	/// The font is applied to the same seven texts in every case.
	/// </summary>
	void updateTextsByLanguage (int collectedCoins) {

		Enums.Language language = GameDataManager.getInstance().getActualLanguage();
		Font font = GameDataManager.getInstance().getActualFont();

		switch (language) {					
		case Enums.Language.ENG:
			this.collectedCoinsText.text = "Collected: " + collectedCoins;
			this.lifeCostText.text = "Spend " + GameDataManager.LIFE_COST + " coins"; 		
			break;
		case Enums.Language.SK:
			this.toGetLifeLabel.text = "Pre získanie života:";
			this.collectedCoinsText.text = "Nazbierané: " + collectedCoins;
			this.lifeCostText.text = "Minúť " + GameDataManager.LIFE_COST + " mincí"; 
			this.noMoreLivesLabel.text = "Žiadne ďalšie životy";
			this.watchVideoLabel.text = "Pozrieť video";
			this.restartLabel.text = "Reštart";
			break;
		case Enums.Language.PL:
			this.toGetLifeLabel.text = "Na dalsze życie:";
			this.collectedCoinsText.text = "Zgromadzone: " + collectedCoins;
			this.lifeCostText.text = "Wydać " + GameDataManager.LIFE_COST + " monet"; 
			this.noMoreLivesLabel.text = "Nie ma więcej żywotów";
			this.watchVideoLabel.text = "Oglądać wideo";
			this.restartLabel.text = "Uruchom\nponownie";
			break;
		}

		this.noMoreLivesLabel.font = font;
		this.menuLabel.font = font;
		this.spendCoinsText.font = font;
		this.watchVideoLabel.font = font;
		this.restartLabel.font = font;
		this.collectedCoinsText.font = font;
		this.toGetLifeLabel.font = font;
	}

	void onNoMoreLives()
	{
		int collectedCoins =  GameDataManager.getInstance().getCoinsTotal();
		
		// If LIFE_COST is 100, a total of 99 disables the button and 100 enables it.
		buyLifeButton.interactable = collectedCoins >= GameDataManager.LIFE_COST;

		updateTextsByLanguage (collectedCoins);

		// The texts and button state are set at once, but the canvas appears only after 1 s.
		Invoke("onNoMoreLivesWithDelay", 1f);
	}

	private void onNoMoreLivesWithDelay() {
		background.color = GameDataManager.getInstance().actualColor;
		failedLevelCanvas.enabled = true;
	}

	public void RestartPressed() {
		// Time is added before GameManager restarts the level, while timeSinceLevelLoad still
		// covers this attempt.
		addPlayingTime();

		int selectedLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);
		UserDataManager.getInstance().IncremenetLevelRestarts(selectedLevelIndex);

		GameManager.getInstance().RestartLevel ();
	}


	/// <summary>
	/// Converts seconds since scene load into minutes (45 s becomes 0.75) and adds them to the
	/// selected level's total.
	/// </summary>
	void addPlayingTime() {
		float timeSinceLevelLoad = Time.timeSinceLevelLoad;
		float gamePlayMinutes = timeSinceLevelLoad / 60; 

		Debug.Log("Playing minutes added: " + gamePlayMinutes);

		int actualLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);

		UserDataManager.getInstance ().AddPlayingMinutesInLevel (actualLevelIndex, gamePlayMinutes);
	}

	public void MainMenuPressed() {
		addPlayingTime();

		GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, false);		
	}


	/// <summary>
	/// Counts the purchase, plays the coins sound, hides the popup and raises the life-bought
	/// event; this method does not change the coin total.
	/// </summary>
	public void BuyLifePressed() {
		int selectedLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);
		UserDataManager.getInstance().IncremenetLifeBoughts(selectedLevelIndex);

		SoundManager.getInstance ().PlaySound (SoundManager.getInstance ().coins);
		failedLevelCanvas.enabled = false;
		GUIEventsManager.FireLifeBoughtEvent ();
	}

	/// <summary>
	/// The watch count goes up on the press, whether the video is then finished, skipped or fails.
	/// </summary>
	public void WatchAddPressed() {
		int selectedLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);
		UserDataManager.getInstance().IncremenetLevelVideoWatched(selectedLevelIndex);

		ShowRewardedVideo ();
	}

	private void ShowRewardedVideo() {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;

		Advertisement.Show ("rewardedVideo", options); 
	}

	private void HandleShowResult (ShowResult result)
	{
		// Only a finished video hides the popup and raises the reward event; a skipped or failed
		// video just logs and leaves the popup open.
		if(result == ShowResult.Finished) {
			Debug.Log("Video completed - Offer a reward to the player");
			failedLevelCanvas.enabled = false;
			GUIEventsManager.FireAddWatchedEvent ();

		}else if(result == ShowResult.Skipped) {
			Debug.LogWarning("Video was skipped - Do NOT reward the player");

		}else if(result == ShowResult.Failed) {
			Debug.LogError("Video failed to show");
		}
	}
}
