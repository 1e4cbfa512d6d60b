/*
 * Destroys the linked particle system at start when effects are turned off.
 */
using UnityEngine;

public class Particles : MonoBehaviour {
	public ParticleSystem particles;

	void Start () {
		if (!GameManager.getInstance ().getUseEffects ()) {
			Destroy (particles);
		}
	}
}
