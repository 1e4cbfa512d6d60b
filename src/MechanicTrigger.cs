/*
 * Lets the player operate a mechanism. onTriggerPressed works only when the player faces the
 * trigger from the side they stand on. It snaps the player to the matching stand point and fires
 * the player animation. After triggerAnimDelay it animates the trigger, and after actionDelay it
 * calls doAction on an IAction found on mechanizmWithAction. waitingForAction blocks repeat
 * presses until the action has run.
 */
using UnityEngine;
using System.Collections;

public class MechanicTrigger : MonoBehaviour {
	public GameObject mechanizmWithAction;
	public string playerAnimationTrigger;

	public float actionDelay;
	public float triggerAnimDelay;
	public Transform playerLeftPosition;
	public Transform playerRightPosition;

	GameObject player;
	IPlayer playerMovement;

	bool waitingForAction;

	Animator triigerAnimator;
	Animator playerAnimator;
	void Start () {
		triigerAnimator = GetComponent<Animator> ();

		player = GameObject.Find ("Janosik");
		if (player == null) {
			player = GameObject.Find ("HorsePlayer");
		}
		// Start needs an object named Janosik or HorsePlayer that carries an IPlayer component.
		playerMovement = (IPlayer)player.GetComponent (typeof(IPlayer));
		playerAnimator = playerMovement.getAnimator ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void onTriggerPressed(){
		bool startAnimation = false;

		if (!waitingForAction) {
			// Facing right with the player left of the trigger, or facing left with the player
			// right of it, counts as facing it.
			if (playerMovement.isLookingRight ()) {
				if (player.transform.position.x < transform.position.x) {
					player.transform.position = playerLeftPosition.position;
					startAnimation = true;
				}
			} else {
				if (player.transform.position.x > transform.position.x) {
					player.transform.position = playerRightPosition.position;
					startAnimation = true;
				}
			}
			if (startAnimation) {
				playerAnimator.SetTrigger (playerAnimationTrigger);
				StartCoroutine ("waitForTriggerAnimation");
				StartCoroutine ("waitForAction");
			}
		}

	}

	/// <summary>
	/// Applies the same facing test as onTriggerPressed but moves nothing.
	/// </summary>
	public bool playerInCorrectPosition(){
		bool canStart = false;
		if (playerMovement.isLookingRight ()) {
			if (player.transform.position.x < transform.position.x) {
				canStart = true;
			} 
		} else {
			if (player.transform.position.x > transform.position.x) {
				canStart = true;
			}
		}
		return canStart;
	}

	IEnumerator waitForAction(){
		waitingForAction = true;
		yield return new WaitForSeconds (actionDelay);

		IAction action = (IAction)mechanizmWithAction.GetComponent (typeof(IAction));
		if (action != null) {
			action.doAction ();
		}

		waitingForAction = false;
	}

	/// <summary>
	/// This timer runs alongside waitForAction, so both delays count from the press.
	/// </summary>
	IEnumerator waitForTriggerAnimation(){
		yield return new WaitForSeconds (triggerAnimDelay);
		triigerAnimator.SetTrigger ("doTrigger");
	}


}
