/*
 * Kills the player or enemies that enter its trigger, and can remove itself on contact. Start
 * takes the IPlayer component from an object named Janosik or else HorsePlayer. The Player,
 * PlayerWeapon and HorsePlayer tags all count as the player, and an immortal player is spared.
 */
using UnityEngine;

public class KillOnContact : MonoBehaviour {
	public bool destroyOnContact;
	public bool inMotion;
	public string deadAnimation = "doDeadSpikes1";

	IPlayer playerMovement;

	public bool killPlayer = true;
	public bool killEnemy = true;

	void Start () {
		var player = GameObject.Find ("Janosik");
		if (player == null) {
			player = GameObject.Find ("HorsePlayer");
		}
		if (player != null) {
			playerMovement = (IPlayer)player.GetComponent (typeof(IPlayer));
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){		
		if (other.transform.tag == "Player" || other.transform.tag == "PlayerWeapon" || other.transform.tag == "HorsePlayer") {
			if (killPlayer && !playerMovement.isImmortal ()) {
				playerMovement.killPlayer (deadAnimation, inMotion);
			}
		}

		if (other.transform.tag == "Enemy") {
			var enemyController = other.GetComponent<EnemyController> ();
			if (enemyController != null && killEnemy) {
				enemyController.doDead (inMotion);
				// The kill event fires only for enemies that carry an EnemyController, and only
				// when killEnemy is set.
				GamePlayEventsManager.FireEnemyKilledEvent ();
			}
		}

		if (destroyOnContact) {
			// Other trigger colliders and the object named PushableCheck do not end the hazard.
			if (other.transform.name != "PushableCheck" && !other.isTrigger) {
				Destroy (gameObject);
			}
		}
	}
}
