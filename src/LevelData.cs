using UnityEngine;

/// <summary>
/// Name per language, picture and playability of one level in the level selection.
/// </summary>
[System.Serializable]
public class LevelData {
	public string levelName;
	public string levelNameSK;
	public string levelNamePL;
	public Sprite illustration;
	public bool playable;
}
