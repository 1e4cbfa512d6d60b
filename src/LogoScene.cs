using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour
{

	public float sceneDuration = 1f;

	// Use this for initialization
	void Start ()
	{
		// Started by name, so the string must match nextSceneCo.
		StartCoroutine ("nextSceneCo");
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Waits sceneDuration seconds, 1 by default, before loading the main menu.
	/// </summary>
	private IEnumerator nextSceneCo ()
	{
		yield return new WaitForSeconds (sceneDuration);
		UnityEngine.SceneManagement.SceneManager.LoadScene(Enums.SceneName.MainMenuScene.ToString());
	}

}
