/*
 * Makes a one-way platform. While the Janosik player's rigidbody moves upward, collisions between
 * platformCollider and every collider on the player are ignored, so the player passes up through
 * it. Once the vertical velocity is zero or negative, the collisions are restored and the player
 * can land on top.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopDownCollider : MonoBehaviour {

    private PlayerMovement player;
    private Rigidbody2D playerRigidBody;
    private List<Collider2D> playerColliders;
    [SerializeField] private BoxCollider2D platformCollider;
    [SerializeField] private BoxCollider2D platformTrigger;
    /// <summary>
    /// Tracks the current state so Update calls IgnoreCollision only when the player's direction
    /// changes, not every frame.
    /// </summary>
    private bool collisionEnabled = true;

    void Start () {
        player = GameObject.Find("Janosik").GetComponent<PlayerMovement>();
        playerRigidBody = player.GetComponent<Rigidbody2D> ();
        // Copied once in Start, so colliders added to the player later are not covered.
        playerColliders = new List<Collider2D>(player.GetComponents<Collider2D>());
    }

    void Update() {
        bool playerMovingUp = playerRigidBody.velocity.y > 0;
       
        if (playerMovingUp) {
            if (collisionEnabled) {
                ignoreCollisions(true);
            }       
        } else {
            if (!collisionEnabled) {
	            ignoreCollisions(false);
            }
        }
    }
    
    void ignoreCollisions(bool ignoreCollisions) {
		for (int i = 0; i < playerColliders.Count; i++) {
			Physics2D.IgnoreCollision(platformCollider, playerColliders[i], ignoreCollisions);
        }
        
        collisionEnabled = !ignoreCollisions;
    }

    void OnTriggerEnter2D(Collider2D other) {
		if (other.transform.tag == "Player") {
			for (int i = 0; i < playerColliders.Count; i++) {
			}
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.transform.tag == "Player") {
			for (int i = 0; i < playerColliders.Count; i++) { 
			}
		}
	}
}
