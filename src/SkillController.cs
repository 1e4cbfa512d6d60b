/*
 * Shows one skill row on the character customization screen: info text with points out of the
 * maximum, the XP cost, a progress bar and plus and minus buttons. The buttons only play a sound
 * and fire increment or decrement events, and whatever handles those changes the skill. Every
 * skill-change event, for any skill type, makes each row refresh its text and buttons. The Skill
 * instance is taken from GameDataManager by skillType in Start, so UpdateValues and UpdateButtons
 * depend on that lookup having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour {
	public Enums.Skill skillType;

	public GameObject plusButton;
	public GameObject minusButton;
	public Text skillInfoText;
	public Text skillCostText;
	public Image progressBar;

	private Skill skill;
	private Enums.Language language;
	private Font font;

	private AudioClip buttonSound;

	void Start () {
		buttonSound = GameObject.Find("SCENE_MANAGER").GetComponent<CharacterCustomizationScene>().buttonSound;
		language = GameDataManager.getInstance ().getActualLanguage ();
		font = GameDataManager.getInstance ().getActualFont ();

		skillInfoText.font = font;
		skillCostText.font = font;

		DetectSkillbyType ();
		UpdateValues ();
		UpdateButtons ();

		// GetInt returns 0 when the key was never saved, so both buttons start disabled until
		// magic power is gained.
		if (PlayerPrefs.GetInt (UserDataManager.KEY_GAINED_MAGIC_POWER) == 0) {
			DisableCustomization ();
		}

	}

	private void DisableCustomization() {
		plusButton.GetComponent<Button>().interactable = false;
		minusButton.GetComponent<Button>().interactable = false;
	}
	
	private void OnEnable() {
		GUIEventsManager.onSkillIncremented += onSkillChange;
		GUIEventsManager.onSkillDecremented += onSkillChange;
	}

	private void OnDisable() {
		GUIEventsManager.onSkillIncremented -= onSkillChange;
		GUIEventsManager.onSkillDecremented -= onSkillChange;
	}

	private void UpdateButtons() {
		int totalXPAvailble = GameDataManager.getInstance().getTotalAvailableXPPoints();
		// Plus needs enough available XP for one increment and room below the maximum; minus needs
		// at least one point.
		if (totalXPAvailble < skill.incrementCost || skill.points_actual >= skill.points_max) plusButton.GetComponent<Button>().interactable = false;
		else plusButton.GetComponent<Button>().interactable = true;
		if (skill.points_actual > 0) minusButton.GetComponent<Button>().interactable = true;
		else minusButton.GetComponent<Button>().interactable = false;
	}

	/// <summary>
	/// The skill argument is ignored, since a change to any skill can change the XP left for this
	/// one.
	/// </summary>
	private void onSkillChange(Enums.Skill skill) {
		UpdateValues ();
		UpdateButtons ();
	}

	private void UpdateValues() {
		skillInfoText.text = skill.getSkillInfo(language) + ": " + skill.points_actual + "/" + skill.points_max;
		skillCostText.text = "(" + skill.incrementCost + " XP)" ;
		// Scales the bar horizontally: 3 of 10 points gives 0.3.
		float skillSize = (float)skill.points_actual / (float)skill.points_max;
		progressBar.GetComponent<RectTransform>().localScale = new Vector2(skillSize, 1);
	}

	private void DetectSkillbyType() {
		switch (skillType) {
		case Enums.Skill.MAGIC_DURATION:
			this.skill = GameDataManager.getInstance().skill_magic_duration;
			break;
		case Enums.Skill.AXE_DISTANCE:
			this.skill = GameDataManager.getInstance().skill_axe_distance;
			break;
		case Enums.Skill.AXE_SPEED:
			this.skill = GameDataManager.getInstance().skill_axe_speed;
			break;
		case Enums.Skill.INVISIBILITY:
			this.skill = GameDataManager.getInstance().skill_invisibility;
			break;
		case Enums.Skill.IMMORTALITY:
			this.skill = GameDataManager.getInstance().skill_immortality;
			break;
		case Enums.Skill.LIFES_COUNT:
			this.skill = GameDataManager.getInstance().skill_lifes_count;
			break;
		case Enums.Skill.JUMP_POWER:
			this.skill = GameDataManager.getInstance().skill_jump_power;
			break;
		}
	}

	public void PlusButtonPressed() {
		SoundManager.getInstance().PlaySound(buttonSound, 1.2f);
		GUIEventsManager.FireSkillIncrementEvent (skillType);
	}

	public void MinusButtonPressed() {
		SoundManager.getInstance().PlaySound(buttonSound, 0.8f);
		GUIEventsManager.FireSkillDecrementEvent (skillType);
	}
}
