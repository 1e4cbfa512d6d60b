/*
 * Caches this object's Animator at start, then clears its isPuls flag when goldCollected runs.
 */
using UnityEngine;

public class ControlsEvents : MonoBehaviour {
	private Animator animator;

	// Use this for initialization
	void Start () {
		
		animator = GetComponent<Animator>();
		

	}

	/// <summary>
	/// Relies on Start having cached the animator first.
	/// </summary>
	public void goldCollected() {
		animator.SetBool ("isPuls", false);
	}
}
