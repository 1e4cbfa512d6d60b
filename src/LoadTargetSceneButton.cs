/*
 * Loads the scene at the given build index through Unity's SceneManager.
 */
using UnityEngine;

public class LoadTargetSceneButton : MonoBehaviour {

	public void LoadScene (int sceneNum) {
		UnityEngine.SceneManagement.SceneManager.LoadScene(sceneNum);
	}
}
