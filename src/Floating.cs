/*
 * Bobs the object up and down. Each frame Update moves it by Mathf.Sin(speed * deltaTime) in the
 * current direction, and a coroutine flips the direction after duration seconds. The
 * corutineStarted flag lets only one timer run at a time. When effects are off, the component
 * removes itself on its first Update.
 */
using UnityEngine;
using System.Collections;

public class Floating : MonoBehaviour {
	public float speed = 0.2f;
	public float duration = 1f;
	private bool floatup;
	private bool corutineStarted;
	private bool useThisEffect;
	// Use this for initialization
	void Start () {
		floatup = false;
		corutineStarted = false;
		useThisEffect = GameManager.getInstance ().getUseEffects ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!useThisEffect) {
			Destroy (this);
			return;
		}
		if (floatup) {
			floatingup ();
		} else {
			floatingdown ();
		}
	}

	void floatingup () {
		// With speed 0.2 at 60 fps, sin(0.0033) is about 0.0033, so the step is close to speed *
		// deltaTime units per frame.
		transform.position = new Vector3 (transform.position.x, transform.position.y + Mathf.Sin(speed * Time.deltaTime), transform.position.z);
		if (!corutineStarted) {
			StartCoroutine("wait");
		}
	}

	void floatingdown () {
		transform.position = new Vector3 (transform.position.x, transform.position.y - Mathf.Sin(speed * Time.deltaTime), transform.position.z);
		if (!corutineStarted) {
			StartCoroutine("wait");
		}
	}

	IEnumerator wait()
	{
		corutineStarted = true;
		yield return new WaitForSeconds(duration);

		floatup = !floatup;
		corutineStarted = false;
	}
}
