/*
 * Holds only a pushing sound clip field and has no behaviour of its own.
 */
using UnityEngine;

public class PushingObjectSound : MonoBehaviour {
	public AudioClip pushingSound;
}
