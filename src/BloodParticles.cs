using UnityEngine;

/// <summary>
/// Keeps the blood particles at the position of the object they were spawned for.
/// </summary>
public class BloodParticles : MonoBehaviour {
	private Transform parentObject;

	public void setParentObject (Transform parentObject) {
		this.parentObject = parentObject;
	}

	void Update () {
		// A destroyed parent compares equal to null, so the particles stay where they last were.
		if (parentObject != null) {
			transform.position = parentObject.position;
		}
	}
}
