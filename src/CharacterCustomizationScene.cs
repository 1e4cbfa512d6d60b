/*
 * Drives the character customization screen. It localizes the labels and sets their font, then
 * shows the player's coins with their XP conversion and the available XP points. Whenever a skill
 * is raised or lowered, it replays a glow animation on one of four animators. Start must localize
 * the strings before UpdateTexts builds the labels from them. Skill events arrive through
 * GUIEventsManager only while the component is enabled, and the two buttons load a scene chosen by
 * the current game state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterCustomizationScene : MonoBehaviour {

    public AudioClip buttonSound;
    public Text XPFromCoinsText;
    public Text availableXPText;
    public Text youHaveLabel;
    public Text availableXpLabel;
    public Text customizationDisabledText;

    public Animator energyAnimator;
    public Animator axeGlowAnimator;
    public Animator bluseGlowAnimator;
    public Animator beltGlowAnimator;

    private Enums.Language language;
    /// <summary>
    /// Hashed once, so SetTrigger and ResetTrigger do not hash the "start" name on every skill
    /// change.
    /// </summary>
    private readonly int anim_start = Animator.StringToHash("start");

    /// <summary>
    /// English defaults. UpdateTextsByLanguage overwrites them only for SK and PL, so every other
    /// language keeps these.
    /// </summary>
    private string youHaveStr = "You have";
    private string availableTextStr = "Available XP points: ";
    private string coinsStr = "coins";
    private string xpPointsStr = "XP points";


    void Start ()
    {
        language = GameDataManager.getInstance().getActualLanguage();
        Font font = GameDataManager.getInstance().getActualFont();
        Debug.Log("font: "+font);
        // Runs before UpdateTexts because UpdateTexts concatenates the strings this call may
        // replace.
        UpdateTextsByLanguage();

        XPFromCoinsText.font = font;
        availableXPText.font = font;
        youHaveLabel.font = font;
        availableXpLabel.font = font;
        customizationDisabledText.font = font;

        UpdateTexts();


        // If magic power is not gained yet, then disable customization.
        if (PlayerPrefs.GetInt(UserDataManager.KEY_GAINED_MAGIC_POWER)==0)
        {
            // PlayerPrefs.GetInt returns 0 for a key that was never stored, so a player who never
            // saved the flag also lands here.
            DisableCustomization();
        }else
        {
            // When customization is available the explanatory message is hidden; in the disabled
            // case it stays visible next to XPFromCoinsText.
            customizationDisabledText.enabled = false;

        }


    }

    /// <summary>
    /// Hides only the available-XP labels; the coin line and the disabled message stay visible.
    /// </summary>
    private void DisableCustomization()
    {
        availableXpLabel.enabled = false;
        availableXPText.enabled = false;
        youHaveLabel.enabled = false;
    }

    /// <summary>
    /// Increment and decrement share one handler. OnDisable removes the same pair so the static
    /// events stop calling into a disabled or destroyed screen.
    /// </summary>
    void OnEnable()
    {
        GUIEventsManager.onSkillIncremented += onSkillChange;
        GUIEventsManager.onSkillDecremented += onSkillChange;
    }

    void OnDisable()
    {
        GUIEventsManager.onSkillIncremented -= onSkillChange;
        GUIEventsManager.onSkillDecremented -= onSkillChange;
    }

    private void UpdateTextsByLanguage()
    {
        switch (language)
        {
            case Enums.Language.SK:
                youHaveStr = "Máš";
                availableTextStr = "Dostupné XP body: ";
                coinsStr = "mincí";
                xpPointsStr = "XP body";
                // Only SK and PL set this message here; for any other language it keeps whatever
                // text it already has.
                customizationDisabledText.text = "Pre možnosť vylepšovania postavy musíš získať\nčarovnú silu od lesných víl v móde 'Príbeh' !!!";
                break;
            case Enums.Language.PL:
                youHaveStr = "Ty masz";
                availableTextStr = "Dostępne XP punkty: ";
                coinsStr = "monety";
                xpPointsStr = "XP punkty";
                customizationDisabledText.text = "Aby poprawić charakter postaci, musisz uzyskać\nmagiczną siłę leśnych wróżek w trybie 'Fabuła' !!!";
                break;
        }
    }

    private void UpdateTexts()
    {
        int availableXpPoints = GameDataManager.getInstance().getTotalAvailableXPPoints();

        // Example: with 250 coins and getXPPointsFromCoins returning 2, the English line reads
        // "You have 250 coins = +2 XP points (100 coins = 1 XP)". The ratio in parentheses is
        // fixed text and is not computed here.
        XPFromCoinsText.text = youHaveStr+" "+UserDataManager.getInstance().getTotalCoins()+" "+ coinsStr+" = +" + GameDataManager.getInstance().getXPPointsFromCoins() + " " + xpPointsStr + " (100 " + coinsStr + " = 1 XP)";
        availableXPText.text = availableTextStr + availableXpPoints;
    }

    /// <summary>
    /// Refreshes the totals, then fires "start" on the animator mapped to the skill. ResetTriggers
    /// runs 0.15 s later so a trigger that was not consumed in that window does not stay armed.
    /// </summary>
    private void onSkillChange(Enums.Skill skillType)
    {
        UpdateTexts();
        Animator animator = getAnimatorAccordingSkillType(skillType);
        animator.SetTrigger(anim_start);

        Invoke("ResetTriggers", 0.15f);
    }

    /// <summary>
    /// Clears the trigger on all four animators, not only the one that fired, so overlapping skill
    /// changes are covered too.
    /// </summary>
    private void ResetTriggers()
    {
        energyAnimator.ResetTrigger(anim_start);
        axeGlowAnimator.ResetTrigger(anim_start);
        bluseGlowAnimator.ResetTrigger(anim_start);
        beltGlowAnimator.ResetTrigger(anim_start);
    }

    /// <summary>
    /// MAGIC_DURATION and LIFES_COUNT share the energy animator, both AXE skills share the axe
    /// glow, and IMMORTALITY and JUMP_POWER share the belt glow. INVISIBILITY uses the bluse glow,
    /// and any other skill returns null.
    /// </summary>
    private Animator getAnimatorAccordingSkillType(Enums.Skill skillType)
    {
        Animator anim = null;

        switch (skillType)
        {
            case Enums.Skill.MAGIC_DURATION:
                anim = energyAnimator;
                break;
            case Enums.Skill.LIFES_COUNT:
                anim = energyAnimator;
                break;
            case Enums.Skill.AXE_DISTANCE:
                anim = axeGlowAnimator;
                break;
            case Enums.Skill.AXE_SPEED:
                anim = axeGlowAnimator;
                break;
            case Enums.Skill.INVISIBILITY:
                anim = bluseGlowAnimator;
                break;
            case Enums.Skill.IMMORTALITY:
                anim = beltGlowAnimator;
                break;
            case Enums.Skill.JUMP_POWER:
                anim = beltGlowAnimator;
                break;
        }
        return anim;
    }

    /// <summary>
    /// Campaign returns to level selection, survival and runner go to the main menu, and any other
    /// state loads nothing.
    /// </summary>
    public void MenuButtonPressd()
    {
        switch (GameManager.getInstance().getGameState())
        {
            case Enums.GameState.CAMPAIGN:
                GameManager.getInstance().LoadScene(Enums.SceneName.LevelSelectionScene, false);
                break;
            case Enums.GameState.SURVIVAL:
                GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, false);
                break;
            case Enums.GameState.INFINITE_RUNNER:
                GameManager.getInstance().LoadScene(Enums.SceneName.MainMenuScene, false);
                break;
        }
    }

    /// <summary>
    /// Campaign reloads the current campaign level, survival picks a random survival scene and
    /// runner loads RunnerScene.
    /// </summary>
    public void ContinueButtonPressd()
    {
        switch (GameManager.getInstance().getGameState())
        {
            case Enums.GameState.CAMPAIGN:
                GameManager.getInstance().LoadActualCampaignLevel(false);
                break;
            case Enums.GameState.SURVIVAL:
                GameManager.getInstance().LoadScene(GameManager.getInstance().getRandomSurvivalScene(), true);
                break;
            case Enums.GameState.INFINITE_RUNNER:
                GameManager.getInstance().LoadScene(Enums.SceneName.RunnerScene, true);
                break;
        }
    }

}
