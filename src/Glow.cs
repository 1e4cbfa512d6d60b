/*
 * Makes a sprite pulse by stepping its alpha by blinkingSpeed each frame between minOpacity and
 * maxOpacity, tinted with the color field. The direction switches only after a bound is passed, so
 * alpha overshoots by up to one step. The component removes itself when effects are turned off.
 */
using UnityEngine;

public class Glow : MonoBehaviour {
	float actualOpacity = 1f;
	public float blinkingSpeed = 0.01f;
	float actualBlinkingSpeed;
	bool fadeOutPhase = true;

	public float maxOpacity = 1f;
	public float minOpacity;

	public Color color;

	bool useThisEffect;
	void Start () {
		actualBlinkingSpeed = blinkingSpeed;
		useThisEffect = GameManager.getInstance ().getUseEffects ();
	}
	// Update is called once per frame
	void Update () {
		if (!useThisEffect) {
			Destroy (this);
			return;
		}
		updateOpacity (0f);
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
		GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, opacity);
	}
}
