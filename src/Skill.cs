/*
 * Holds one upgradeable skill: points from 0 to points_max map linearly onto value_min..value_max,
 * and an inactive skill yields 0. Increment and decrement move points by incrementCost, clamp at
 * the bounds and save the new count through UserDataManager only when it stays in range.
 */
using UnityEngine;

public class Skill : MonoBehaviour {
	public Enums.Skill type;
	public int points_actual;
	public int points_max;
	public float value_min;
	public float value_max;
	public string SkillInfo;
	public string SkillInfoSK;
	public string SkillInfoPL;
	[SerializeField] 
	private float value_actual;
	public int incrementCost = 1;

	[SerializeField]
	private bool skillActivated = true; // By default it is true

	//return actual final skill value !!!
	public float getActualValue() {
		UpdateActualValue();
		return value_actual;
	}

	public void setActiveSkill(bool active) {
		skillActivated = active;
	}

	public bool isActiveSkill() {
		return skillActivated;
	}

	public void UpdateActualValue() {
		//if skill is not activated yet return 0
		if (!skillActivated) {
			value_actual = 0;
			return;
		}
		// Example: min 1, max 3 and 2 of 4 points give a ratio of 0.5 and a value of 2.
		float ratio = (float)points_actual / (float)points_max;
		float value = value_min + (ratio * (value_max - value_min));
		value_actual = value;
	}

	//returning true when the optimization went ok
	public bool IncrementPoints() {
		points_actual = points_actual + incrementCost;
		// On overflow, points are clamped to the maximum and false is returned without recomputing
		// or saving.
		if (points_actual > points_max) {
			points_actual = points_max;
			return false;
		}
		// A successful increment also activates the skill.
		setActiveSkill (true);
		this.UpdateActualValue();
		UserDataManager.getInstance().setSkill (type, points_actual);
		return true;
	}

	public int getIncrementCost() {
		return incrementCost;
	}
	//returning true when the optimization went ok
	public bool DecrementPoints() {
		points_actual = points_actual - incrementCost;
		if (points_actual < 0) {
			points_actual = 0;
			return false;
		}
		this.UpdateActualValue();
		UserDataManager.getInstance().setSkill (type, points_actual);
		return true;
	}

	public void SetActualPoints(int actualPoints) {
		this.points_actual = actualPoints;
		this.UpdateActualValue();
	}

	/// <summary>
	/// Any language other than SK or PL gets the English text.
	/// </summary>
	public string getSkillInfo(Enums.Language language) {
		//default english
		string info = this.SkillInfo;
		switch (language) {
		case Enums.Language.SK:
			info = this.SkillInfoSK;
			break;
		case Enums.Language.PL:
			info = this.SkillInfoPL;
			break;
		}
		return info;
	}
}
