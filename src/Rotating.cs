/*
 * Spins the object clockwise about z at rotateSpeed degrees per second until setRotating(false)
 * stops it.
 */
using UnityEngine;

public class Rotating : MonoBehaviour {
	public float rotateSpeed = 100f;

	bool isRotating = true;
	void Update () {
		if (isRotating) {
			gameObject.transform.Rotate (0, 0, -rotateSpeed * Time.deltaTime);
		}
	}

	public void setRotating(bool rotating){
		isRotating = rotating;
	}
}
