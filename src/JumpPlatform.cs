/*
 * Acts as a spring. When the object tagged Player lands on it while alive, the player's velocity
 * is set to straight up at 15, movement is re-enabled and the platform animation plays. After 0.2
 * seconds, resetPlatform plays the spring sound and clears the animation trigger.
 */
using UnityEngine;

public class JumpPlatform : MonoBehaviour {
	public AudioClip springSound;
	PlayerMovement playerMovement;
	Rigidbody2D playerRigidBody;
	Animator animator;
	// Use this for initialization
	void Start () {
		playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
		playerRigidBody = GameObject.FindGameObjectWithTag ("Player").GetComponent<Rigidbody2D> ();

		animator = GetComponent<Animator> ();
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if ((other.transform.tag == "Player") && playerMovement.isAlive) {
			playerRigidBody.velocity = new Vector2 (0, 15f);
			playerMovement.setPlayerCanMove (true);
			animator.SetTrigger ("start");
			Invoke ("resetPlatform", 0.2f);
		}
	}
	void resetPlatform(){
		SoundManager.getInstance().PlaySound(springSound);
		animator.ResetTrigger ("start");
	}
}
