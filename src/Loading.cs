/*
 * Shows a localized loading text and loads the scene named by GameManager asynchronously,
 * shrinking a black bar as progress grows. Update adds a small fixed step every frame. The
 * coroutine raises the value to the real load progress when that is higher, so the shown value
 * never moves backwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
	

	public Slider slider;
	public Image blackProgress;
	public Text LoadingText;

	private float maxProgressReached;
	private float fakeLoadingSpeed = 0.0005f;

	private AsyncOperation ao;

	void Start () {
		// Parses the language saved under "selectedLanguage"; a missing or unknown value makes
		// Enum.Parse throw.
		Enums.Language language = (Enums.Language)System.Enum.Parse(typeof(Enums.Language), PlayerPrefs.GetString("selectedLanguage"));
		string loadingText = "Loading...";
		switch (language) {					
		case Enums.Language.ENG:
			loadingText = "Loading...";
			break;
		case Enums.Language.SK:
			loadingText = "Načítavam...";	
			break;
		case Enums.Language.PL:
			loadingText = "Ładowanie...";
			break;	
		}
		LoadingText.text = loadingText;

		StartCoroutine (LoadLevelWithRealProgress());
	}

	private void Update()
	{		
		// The x scale is 1 minus progress, so 0.3 progress leaves the bar at 70 percent width. The
		// step adds 0.0005 per frame, about 0.03 per second at 60 frames.
		blackProgress.GetComponent<RectTransform> ().localScale = new Vector3 (1 - maxProgressReached, 1, 1);
		maxProgressReached += fakeLoadingSpeed;
	}

	IEnumerator LoadLevelWithRealProgress()
	{
		ao = SceneManager.LoadSceneAsync(GameManager.getInstance().getSceneNameToLoad ());

		while(!ao.isDone){

			if(ao.progress == 0.9f){
				ao.allowSceneActivation = true;
			}
			float progressToShow = Mathf.Max (maxProgressReached, ao.progress);
			maxProgressReached = progressToShow;
			yield return null;
		}			
	}
}
