/*
 * Starts the assigned Counter once when the scene starts, counting from 0 to 500 over 5 seconds
 * with sound by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebuggingScene : MonoBehaviour {

	[Header("Counter")]
	public Counter counter;
	public int counterStartValue = 0;
	public int counterFinishValue = 500;
	public float counterDuration = 5f;
	public bool useSound = true;

	void Start () {
		counter.startCounter (counterStartValue, counterFinishValue, counterDuration, useSound);
	}
}
