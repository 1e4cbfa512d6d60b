/*
 * Swaps this UI Image's sprite and uniform scale to the version for the chosen language whenever
 * GUIEventsManager raises onLanguageChanged while the object is enabled.
 */
using UnityEngine;

public class TextByLanguage : MonoBehaviour {

    public Sprite engVersion;
    public Sprite skVersion;
    public Sprite plVersion;

    public float engScale = 1.0f;
    public float skScale = 1.0f;
    public float plScale = 1.0f;

    void OnEnable(){
        GUIEventsManager.onLanguageChanged += onLanguageChanged;
    }

    void OnDisable(){
        // Unsubscribing on disable stops a disabled or destroyed object from receiving the event.
        GUIEventsManager.onLanguageChanged -= onLanguageChanged;
    }

    void onLanguageChanged(Enums.Language language){
        // An unlisted language leaves the sprite null and the scale at 1.
        Sprite sprite = null;
        float scale = 1.0f;
        switch(language){
            case Enums.Language.ENG : sprite = engVersion; scale = engScale; break;
            case Enums.Language.SK : sprite = skVersion; scale = skScale; break;
            case Enums.Language.PL : sprite = plVersion;  scale = plScale; break;
        }
        GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        GetComponent<RectTransform>().localScale = new Vector3(scale, scale, scale);
    }
}
