/*
 * Plays its clip when PlaySound is called, but only if the object tagged Player, found once in
 * Start, is closer than maxDistanceToHear units (9 by default).
 */
using UnityEngine;

public class PlaySoundOnAnimationEvent : MonoBehaviour {
	public AudioClip sound;
	Transform distanceChecker;
	public float maxDistanceToHear = 9f;
	void Start () {
		distanceChecker = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public void PlaySound(){
		float distance = Vector2.Distance (distanceChecker.position, transform.position);
		if (distance < maxDistanceToHear) {
			SoundManager.getInstance ().PlaySound (sound);
		}
	}
}
