/*
 * Pulses a UI Image's alpha between about 0.3 and 1 by stepping 0.01 per frame, reversing after
 * each bound is crossed. One full cycle takes roughly 140 frames, so its length in seconds follows
 * the frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowImage : MonoBehaviour {
	float actualOpacity = 1f;
	float blinkingSpeed = 0.01f;
	float actualBlinkingSpeed;
	bool fadeOutPhase = true;
	// Use this for initialization
	void Start () {
		actualBlinkingSpeed = blinkingSpeed;
	}

	// Update is called once per frame
	void Update () {
		updateOpacity (0f);
		if (fadeOutPhase) {
			actualOpacity -= actualBlinkingSpeed;
			if (actualOpacity < 0.3f) {
				fadeOutPhase = false;
			}
		} else {
			actualOpacity += actualBlinkingSpeed;
			if (actualOpacity > 1f) {
				fadeOutPhase = true;
			}
		}

		updateOpacity (actualOpacity);

	}

	void updateOpacity(float opacity){
		GetComponent<Image>().color = new Color(1, 1, 1, opacity);
	}
}
