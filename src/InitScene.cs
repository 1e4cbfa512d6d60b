/*
 * Loads the main menu scene by name one tenth of a second after startup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitScene : MonoBehaviour
{
	// Use this for initialization

	void Start ()
	{
		Invoke ("GotoMainMenu", 0.1f);
	}

	private void GotoMainMenu ()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(Enums.SceneName.MainMenuScene.ToString());
	}
}
