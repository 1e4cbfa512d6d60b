/*
 * Plays a five-step symbol sequence when the player enters its trigger, then spawns energy.
 * OnTriggerEnter2D runs ActivateSym5 at once and each next symbol 1.15 seconds later, ending with
 * ActivateSym1 at 4.6 seconds and SpawnEnergy at 5.75. Each step shows its glow sprite, starts its
 * animation and plays the activation sound at a pitch 0.07 higher than the previous step, starting
 * from 0.85. activated blocks a retrigger until ResetObelisk clears it.
 */
using UnityEngine;

public class Obelisk : MonoBehaviour {

	public GameObject glow1;
	public GameObject glow2;
	public GameObject glow3;
	public GameObject glow4;
	public GameObject glow5;

	public Transform[] spawnPositions;

	public GameObject energyPrefab;

	bool activated;
	bool energySpawned;

	float startPitch = 0.85f;
	float pitchStep = 0.07f;

	private readonly int anim_start = Animator.StringToHash ("start");
	// Use this for initialization
	void Start () {
	}

	void PlaySymbolActivationSound(float pitch){
		SoundManager.getInstance ().PlaySound (SoundManager.getInstance().matrixActivationSound, pitch);
	}
	
	void ActivateSym1(){
		glow1.GetComponent<SpriteRenderer> ().enabled = true;
		PlaySymbolActivationSound (startPitch + pitchStep * 4);
		glow1.GetComponent<Animator> ().SetTrigger (anim_start);
	}
	void ActivateSym2(){
		glow2.GetComponent<SpriteRenderer> ().enabled = true;
		PlaySymbolActivationSound (startPitch + pitchStep * 3);
		glow2.GetComponent<Animator> ().SetTrigger (anim_start);
	}
	void ActivateSym3(){
		glow3.GetComponent<SpriteRenderer> ().enabled = true;
		PlaySymbolActivationSound (startPitch + pitchStep * 2);
		glow3.GetComponent<Animator> ().SetTrigger (anim_start);
	}
	void ActivateSym4(){
		glow4.GetComponent<SpriteRenderer> ().enabled = true;
		PlaySymbolActivationSound (startPitch + pitchStep * 1);
		glow4.GetComponent<Animator> ().SetTrigger (anim_start);
	}
	void ActivateSym5(){
		glow5.GetComponent<SpriteRenderer> ().enabled = true;
		PlaySymbolActivationSound (startPitch);
		glow5.GetComponent<Animator> ().SetTrigger (anim_start);
	}

	void SpawnEnergy(){
		// With five spawn positions this pitch is 0.85 + 0.07 * 5 = 1.2, one step above the last
		// symbol's 1.13.
		PlaySymbolActivationSound (startPitch + pitchStep * spawnPositions.Length);
		foreach(Transform spawnPosition in spawnPositions)
		{
			Instantiate (energyPrefab, spawnPosition.position, spawnPosition.rotation);
		}
		energySpawned = true;
	}

	public void ResetObelisk(){
		// Reset happens only when the obelisk was never activated or its energy has already
		// spawned, so a sequence still in progress is not cut short.
		if (!activated || energySpawned) {
			energySpawned = false;
			activated = false;
			glow1.GetComponent<SpriteRenderer> ().enabled = false;
			glow2.GetComponent<SpriteRenderer> ().enabled = false;
			glow3.GetComponent<SpriteRenderer> ().enabled = false;
			glow4.GetComponent<SpriteRenderer> ().enabled = false;
			glow5.GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.transform.tag == "Player") {
			if (activated) {
				return;
			}
			activated = true;
			float delayBetweenSymbols = 1.15f;
			// The calls are listed in reverse order but run by their delays, so ActivateSym5 comes
			// first.
			Invoke ("SpawnEnergy", delayBetweenSymbols * 5);
			Invoke ("ActivateSym1", delayBetweenSymbols * 4);
			Invoke ("ActivateSym2", delayBetweenSymbols * 3);
			Invoke ("ActivateSym3", delayBetweenSymbols * 2);
			Invoke ("ActivateSym4", delayBetweenSymbols  * 1);
			Invoke ("ActivateSym5", delayBetweenSymbols  * 0);
		}
	}
}
