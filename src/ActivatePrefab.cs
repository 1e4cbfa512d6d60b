/*
 * Spawns the prefab once the main camera comes within activationDistance of this object, and
 * destroys what it spawned when the player is killed. Without reActivateOnRespawn the spawner
 * destroys itself after spawning; with it, each kill lets the next approach spawn again.
 */
using UnityEngine;

public class ActivatePrefab : MonoBehaviour {
	public int activationDistance = 25;
	public GameObject prefab;
	public bool reActivateOnRespawn;

	private Transform cameraTarget;
	private GameObject createdObject;
	private bool objectCreated;

	private void Start() {
		cameraTarget = Camera.main.transform;            
	}

	private void OnEnable () {
		GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
	}

	private void OnDisable () {
		GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
	}

	private void onPlayerKilled() {
		if (createdObject != null) {
			Destroy (createdObject);
		}
		createdObject = null;
		objectCreated = false;
	}

	private void Update() {
		if (objectCreated) {
			return;
		}

		var dist = Vector3.Distance(cameraTarget.position, transform.position);
		// The comparison is strict: with the default 25, a distance of exactly 25 does not spawn.
		if (dist < activationDistance) {
			createdObject = Instantiate(prefab, transform.position, transform.rotation);
			objectCreated = true;
			if (!reActivateOnRespawn) {
				Destroy(gameObject);
			}
		}
	}
}
