/*
 * Pulses the alpha of each listed sprite, with a strength tied to the distance to the object named
 * Janosik. Beyond 7 units all listed sprites are set transparent. Nearer than that, both the peak
 * alpha and the step size grow as the player approaches.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlowIfNear : MonoBehaviour {
	float actualOpacity = 1f;
	float blinkingSpeed = 0.03f;
	float actualBlinkingSpeed;
	bool fadeOutPhase = true;

	float maxOpacity = 1f;
	float minOpacity;

	Transform player;

	float maxPlayerDistance = 7f;
	float minPlayerDistance = 2f;

	public List<GameObject> objectsToGlow;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Janosik").transform;
		actualBlinkingSpeed = blinkingSpeed;
	}

	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance (player.position, transform.position);

		if (distance > maxPlayerDistance) {
			updateOpacity (0f);
			// Returning early leaves actualOpacity and the phase unchanged, so the pulse resumes
			// from there when the player comes back.
			return;
		} else {
			if (distance < minPlayerDistance) {
				maxOpacity = 1f;
			} else {
				// Between 2 and 7 units the peak is (7 - distance) / 2. At 6 units it is 0.5, and
				// from 5 units inward it is capped at 1.
				maxOpacity = Mathf.Abs(maxPlayerDistance - distance) / minPlayerDistance;
			}
			if (maxOpacity > 1) {
				maxOpacity = 1f;
			}
			// Scaling the step with the peak keeps the pulse period about the same: at peak 0.5
			// the step is 0.015.
			actualBlinkingSpeed = blinkingSpeed * maxOpacity;
		}
		if (fadeOutPhase) {
			actualOpacity -= actualBlinkingSpeed;
			if (actualOpacity < minOpacity) {
				fadeOutPhase = false;
			}
		} else {
			actualOpacity += actualBlinkingSpeed;
			if (actualOpacity > maxOpacity) {
				fadeOutPhase = true;
			}
		}

		updateOpacity (actualOpacity);

	}

	void updateOpacity(float opacity){
		for(int i=0; i < objectsToGlow.Count; i++){
			var obj = objectsToGlow [i];
			obj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, opacity);
		}
	}
}
