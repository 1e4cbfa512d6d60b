/*
 * Shows one campaign level at a time, with its localized name, its number, its picture, up to five
 * coin icons and buttons to move between levels. Start reads the language, the font and the stored
 * selected index. UpdateScene then clamps the index, picks that entry of levelsData, and refreshes
 * the texts, buttons, coins and picture. The next and previous handlers move the index, save it to
 * PlayerPrefs and redraw through UpdateScene. Continue loads the current campaign level, passing
 * the stored magic-power flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScene : MonoBehaviour
{
	public Image coin1;
	public Image coin2;
	public Image coin3;
	public Image coin4;
	public Image coin5;
	public Text levelName;
	public Text levelNumber;
	public Text backLabel;
	public Text continueLabel;
	public Button backButton;
	public Button continueButton;
	public Button previousLevelButton;
	public Button nextLevelButton;
	public Image levelPicture;
	public Color coinColorNormal;
	public Color coinColorDisabled;
	public LevelData[] levelsData;
	private LevelData selectedLevelData;
	private int selectedLevelIndex;
	private Enums.Language language;
	private Font font;

	void Start ()
	{		
		language = GameDataManager.getInstance ().getActualLanguage ();
		font = GameDataManager.getInstance ().getActualFont ();
		// When no index has been stored yet, GetInt returns 0, so the first level is shown.
		selectedLevelIndex = PlayerPrefs.GetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX);
		updateTextByLanguage ();
		UpdateScene ();
	}

	private void updateTextByLanguage ()
	{
		// Languages other than SK and PL keep the labels' existing text, but the font is replaced
		// in every case.
		switch (language) {
		case Enums.Language.SK:
			backLabel.text = "Späť";
			continueLabel.text = "Pokračovať";
			break;
		case Enums.Language.PL:
			backLabel.text = "Nazad";
			continueLabel.text = "Kontynuować";
			break;

		}
		backLabel.font = font;
		continueLabel.font = font;
		levelName.font = font;
	}

	private void UpdateScene ()
	{
		// Indices of 20 or more are clamped to 19, and levelsData needs an entry at whatever index
		// remains.
		if (selectedLevelIndex >= 20) {
			selectedLevelIndex = 19;
		}

		selectedLevelData = levelsData [selectedLevelIndex];

		UpdateTexts ();
		UpdateButtons ();
		UpdateCoins ();
		UpdateIllustration ();
	}

	private void UpdateTexts ()
	{
		switch (language) {
		case Enums.Language.ENG:
			levelName.text = selectedLevelData.levelName;
			break;
		case Enums.Language.SK:
			levelName.text = selectedLevelData.levelNameSK;
			break;
		case Enums.Language.PL:
			levelName.text = selectedLevelData.levelNamePL;
			break;
		}
		// The shown number is one-based, so index 0 displays "1".
		levelNumber.text = string.Empty + (selectedLevelIndex + 1);
	}

	private void UpdateIllustration ()
	{
		levelPicture.sprite = selectedLevelData.illustration;
	}

	private void UpdateButtons ()
	{
		// Next is disabled once the index reaches the stored highest available index. For example,
		// with a maximum of 3, index 3 cannot move forward.
		if (selectedLevelIndex >= PlayerPrefs.GetInt (UserDataManager.KEY_MAX_LEVEL_AVAILABLE_INDEX)) {
			nextLevelButton.interactable = false;
		} else {
			nextLevelButton.interactable = true;
		}
		if (selectedLevelIndex > 0) {
			previousLevelButton.interactable = true;
		} else {
			previousLevelButton.interactable = false;
		}
	}

	private void UpdateCoins ()
	{
		int numCoins = UserDataManager.getInstance ().getStarsReached(selectedLevelIndex);

		// Coin k lights when the star count is at least k. For example, 3 stars lights coins 1 to
		// 3 and dims coins 4 and 5. Non-playable levels make all five coins fully transparent.
		if (selectedLevelData.playable) {
			if (numCoins > 4) {
				this.coin5.color = coinColorNormal;
			} else {
				this.coin5.color = coinColorDisabled;
			}

			if (numCoins > 3) {
				coin4.color = coinColorNormal;
			} else {
				coin4.color = coinColorDisabled;
			}
			if (numCoins > 2) {
				coin3.color = coinColorNormal;
			} else {
				coin3.color = coinColorDisabled;
			}

			if (numCoins > 1) {
				coin2.color = coinColorNormal;
			} else {
				coin2.color = coinColorDisabled;
			}

			if (numCoins > 0) {
				coin1.color = coinColorNormal;
			} else {
				coin1.color = coinColorDisabled;
			}
		} else {
			coin1.color = new Color(0, 0, 0, 0);
			coin2.color = new Color(0, 0, 0, 0);
			coin3.color = new Color(0, 0, 0, 0);
			coin4.color = new Color(0, 0, 0, 0);
			coin5.color = new Color(0, 0, 0, 0);
		}
	}

	public void onNextLevelButtonPressed ()
	{
		selectedLevelIndex += 1;
		// Saving before the redraw keeps this selection when the scene is left and reopened.
		PlayerPrefs.SetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX, selectedLevelIndex);
		UpdateScene ();
	}

	public void onPreviousLevelButtonPressed ()
	{
		selectedLevelIndex -= 1;
		PlayerPrefs.SetInt (UserDataManager.KEY_SELECTED_LEVEL_INDEX, selectedLevelIndex);
		UpdateScene ();
	}

	public void onBackButtonPressed () 
	{
		GameManager.getInstance ().LoadScene (Enums.SceneName.MainMenuScene, false);
	}

	public void onContinueButtonPressed ()
	{
		// Only a stored value of 1 counts as true, so a missing key, which reads as 0, means no
		// magic power.
		var gainedMagicPower = PlayerPrefs.GetInt (UserDataManager.KEY_GAINED_MAGIC_POWER) == 1;
		GameManager.getInstance ().LoadActualCampaignLevel (gainedMagicPower);
	}
}
