using UnityEngine;

/// <summary>
/// Counts frames and, at random intervals, fires one of the "doFun" animation triggers.
/// </summary>
public class HorseDecoration : MonoBehaviour {
	public GameObject bodyRig;

	Animator animator;

	int MIN_IDLE_WAIT = 10;
	int MAX_IDLE_WAIT = 50;

	float actualRandomIdleTimeToReach;
	int idleCounter;
	string animName = "doFun";

	// Use this for initialization
	void Start () {
		animator = bodyRig.GetComponent<Animator> ();
		updateRandomTimeForIdleFunAnim ();
	}
	
	// Update is called once per frame
	void Update () {
		if (idleCounter > actualRandomIdleTimeToReach) {
			playRandomIdleFunAnimation ();
		}
		idleCounter++;
	}

	void updateRandomTimeForIdleFunAnim(){
		// The bounds go in reverse order, and Random.Range(int, int) still returns a value from 11 to
		// 50 frames.
		actualRandomIdleTimeToReach = Random.Range (MAX_IDLE_WAIT, MIN_IDLE_WAIT);
	}

	void playRandomIdleFunAnimation(){
		// The upper bound is exclusive, so the triggers used are doFun1 to doFun4.
		string trigger = animName + Random.Range (1, 5);
		animator.SetTrigger (trigger);
		idleCounter = 0;
		updateRandomTimeForIdleFunAnim();
	}
}
