/*
 * Handles a dropped money bag. On creation it plays the attack sound and launches itself at a
 * random velocity, up to 2.3 sideways and 2.5 to 5 upward. Its first collision plays the moneybag
 * sound and calls spawnObjects on its SpawnObjects component, and later collisions do nothing.
 */
using UnityEngine;

public class Moneybag : MonoBehaviour {
	bool moneybagFallen;
	bool usePopEffect = true;
	// Use this for initialization
	void Start () {
		if (usePopEffect) {
			SoundManager.getInstance ().PlaySound (SoundManager.getInstance ().attackSound);
		}
		if (usePopEffect) {
			float randomSpeedX = Random.Range (-2.3f, 2.3f);
			float randomSpeedY = Random.Range (2.5f, 5f);
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (randomSpeedX, randomSpeedY);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D other){
		if (!moneybagFallen) {
			moneybagFallen = true;
			SoundManager.getInstance ().PlaySound (SoundManager.getInstance ().moneybagSound);
			GetComponent<SpawnObjects> ().spawnObjects ();
		}
	}
}
