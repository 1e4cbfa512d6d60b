using UnityEngine;

/// <summary>
/// Texts and picture of one cutscene. The three text arrays are read with the same index, so they
/// hold the same number of entries.
/// </summary>
[System.Serializable]
public class CutsceneData {
	public Sprite illustration;
	public string[] texts;
	public string[] textsSK;
	public string[] textsPL;
}
