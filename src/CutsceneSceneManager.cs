/*
 * Shows a cutscene one text page at a time over its illustration. The cutscene data comes from
 * GameManager, and the set of pages follows the current language. Next moves forward; past the
 * last page it marks the level completed, advances the saved level index and loads the campaign
 * level. Previous moves back; before the first page it leaves for the character scene or the level
 * selection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneSceneManager  : MonoBehaviour {

    public Text mainText;
    public Image illustration;

    private CutsceneData actualCutsceneData;
    private int actualTextIndex = 0;
    private int actualCutsceneIndex = 0;
    private Enums.Language language;
    private int textsCount;
    private Font font;

    void Start ()
    {
        language = GameDataManager.getInstance().getActualLanguage();
        font = GameDataManager.getInstance().getActualFont();

        actualCutsceneData = GameManager.getInstance().getCutsceneDataToShow();

        UpdateIllustration();
        UpdateText();

        mainText.font = font;

        MyAnalytics.LevelStarted();
    }
    private void UpdateText()
    {
        // Starts with the English array so a language outside the switch still shows text.
        string[] texts = actualCutsceneData.texts;

        switch (language)
        {
            case Enums.Language.ENG:
                texts = actualCutsceneData.texts;
                break;
            case Enums.Language.SK:
                texts = actualCutsceneData.textsSK;
                break;
            case Enums.Language.PL:
                texts = actualCutsceneData.textsPL;
                break;
        }
        mainText.text = texts[actualTextIndex];
        // Recorded on every refresh because NextButtonPressed compares the index against the
        // length of the array last shown.
        textsCount = texts.Length;
    }

    private void UpdateIllustration()
    {
        illustration.sprite = actualCutsceneData.illustration;
    }

    public void NextButtonPressed()
    {
        actualTextIndex++;

        // Example: with 3 pages, Next on page index 2 raises the index to 3, which ends the
        // cutscene instead of reading past the array.
        if (actualTextIndex >= textsCount)
        {
            MyAnalytics.LevelCompleted();

            int selectedLevelIndex = PlayerPrefs.GetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX);
            selectedLevelIndex++;
            PlayerPrefs.SetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX, selectedLevelIndex);

            GameManager.getInstance().LoadActualCampaignLevel(false);
        }
        else
        {
            UpdateText();
        }


    }

    public void PreviousButtonPressed()
    {
        actualTextIndex--;

        if (actualTextIndex >= 0)
        {
            UpdateText();
        }
        else
        {
            // Only a stored value of exactly 1 counts as gained; 0 or a missing key sends the
            // player to level selection.
            bool magicPowerActivated = PlayerPrefs.GetInt(UserDataManager.KEY_GAINED_MAGIC_POWER)==1;
            if (magicPowerActivated)
            {
                GameManager.getInstance().LoadScene(Enums.SceneName.CharacterScene, false);
            }
            else
            {
                GameManager.getInstance().LoadScene(Enums.SceneName.LevelSelectionScene, false);
            }
        }

    }

}
