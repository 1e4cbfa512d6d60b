using UnityEngine;

public class LevelCompletedTrigger : MonoBehaviour {

	private bool levelCompleted = false;

	/// <summary>
	/// Guarded so the event fires only for the first collider of any kind that enters.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (levelCompleted) {
			return;
		}

		this.levelCompleted = true;	

		GamePlayEventsManager.FireLevelCompletedEvent ();
	}
}
