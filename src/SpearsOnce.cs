/*
 * Fires a set of spear animations once, when the player enters its trigger. Spear i starts after
 * delays[i] seconds and plays the eject sound. Three seconds after any spear starts,
 * removeAnimators destroys the Animators of all spears.
 */
using UnityEngine;
using System.Collections;

public class SpearsOnce : MonoBehaviour {
	public AudioClip ejectSound;

	public float[] delays;
	public Animator[] spears;

	bool ejected;
	void ejectSpears(){

		for (int i = 0; i < spears.Length; i++) {
			var spear = spears [i];
			// delays needs at least as many entries as spears, since it is indexed by the same i.
			IEnumerator coroutine = WaitAndEject (delays[i], spear);
			StartCoroutine (coroutine);
		}
	}

	void removeAnimators(){
		for (int i = 0; i < spears.Length; i++) {
			var spear = spears [i];
			Destroy (spear);
		}
	}

	IEnumerator WaitAndEject(float waitTime, Animator animator)
	{
		yield return new WaitForSeconds (waitTime);

		animator.SetTrigger ("start");
		SoundManager.getInstance ().PlaySound (ejectSound);
		Invoke ("removeAnimators", 3f);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (ejected) {
			return;
		}
		if (other.transform.tag == "Player") {
			ejected = true;
			ejectSpears ();
		}
	}
}
