using UnityEngine;

public class LevelCompletedTrigger : MonoBehaviour {

	private bool levelCompleted = false;

	/// <summary>
	/// Guarded so the event fires only once, for the player.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (levelCompleted || other.transform.tag != "Player") {
			return;
		}

		this.levelCompleted = true;	

		GamePlayEventsManager.FireLevelCompletedEvent ();
	}
}
