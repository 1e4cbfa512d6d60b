/*
 * Fills the help label with one of three Inspector texts, chosen by the current language from
 * GameDataManager, then applies the current font. For any other language the label keeps its scene
 * text but still gets the font.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunnerHelp : MonoBehaviour {

    public GameObject textObject;
    public GameObject background;

    public Text helpText;

    private Font font;
    private Enums.Language language;

    [TextArea]
    public string textEN;
    [TextArea]
    public string textSK;
    [TextArea]
    public string textPL;

    // Use this for initialization
    void Start () {
        font = GameDataManager.getInstance().getActualFont();
        language = GameDataManager.getInstance().getActualLanguage();

        switch (language) {
            case Enums.Language.ENG: helpText.text = textEN; break;
            case Enums.Language.SK: helpText.text = textSK; break;
            case Enums.Language.PL: helpText.text = textPL; break;
        }

        helpText.font = font;
    }
}
