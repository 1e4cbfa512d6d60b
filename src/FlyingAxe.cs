/*
 * Drives a thrown axe. It spins while flying to the position of the object named FlyingAxeTarget,
 * then returns toward the player and destroys itself on arrival. Start picks the player by tag,
 * preferring HorsePlayer, and sets the speeds from that choice. On arrival it clears the
 * axe-in-air flag on PlayerMovement, or on RunnerController if PlayerMovement is absent.
 * onPlayerDead starts a fade, and once the fade ends the axe stops moving.
 */
using UnityEngine;

public class FlyingAxe : MonoBehaviour {


	public AudioClip flyingSound;

	float speedOnHorse = 25f;
	float speed;
	float speedOnFoot;
	float rotateSpeed = 1200f;
	float distanceCheck = 0.5f;

	float opacity = 1f;
	Transform target;
	bool isReturning;

	bool onHorse = true;
	GameObject player;

	bool moveToRightDirection;

	Transform defaultTarget;
	Vector3 actualTargetPos;

	bool startFading;
	SpriteRenderer axeSpriteRenderer;
	void Start () {
		player = GameObject.FindGameObjectWithTag ("HorsePlayer");
		axeSpriteRenderer = GetComponent<SpriteRenderer> ();

		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
			onHorse = false;
		}
		if (onHorse) {
			speed = speedOnHorse;
		} else {
			speed = GameDataManager.getInstance ().skill_axe_speed.getActualValue();
		}

		speedOnFoot = GameDataManager.getInstance ().skill_axe_speed.getActualValue();

		defaultTarget = GameObject.Find ("FlyingAxeTarget").transform;
		target = player.transform;
		// The target position is copied once, so the outward path ignores any later movement of
		// FlyingAxeTarget.
		actualTargetPos = defaultTarget.position;

		SoundManager.getInstance ().PlaySound (flyingSound);
	}
	void Update () {
		if (opacity > 0) {
			if (startFading) {
				// At 0.01 per frame the fade takes about 100 frames, so its length in seconds follows
				// the frame rate.
				opacity -= 0.01f;
				axeSpriteRenderer.color = new Color (1f, 1f, 1f, opacity);
			}
		} else {
			// Once fully faded, the axe neither moves nor is destroyed by this script.
			return;
		}
		int directionModifier = moveToRightDirection ? 1 : -1;
		transform.Rotate (0, 0, -rotateSpeed * Time.deltaTime * directionModifier);

		if (isReturning) {
			if (onHorse) {
				// On horseback the return runs at half the outward speed, 12.5 instead of 25.
				speed = speedOnHorse/2f;
			} else {
				speed = speedOnFoot;
			}
			transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);

			float distance = Vector3.Distance (player.transform.position, transform.position);
			if (distance < distanceCheck) {
				var playerMovement = player.GetComponent<PlayerMovement> ();
				if (playerMovement == null) {
					player.GetComponent<RunnerController> ().setAxeInAir (false);
				} else {
					playerMovement.setAxeInAir (false);
				}
				Destroy (this.gameObject);
			}

		} else {
			if (onHorse) {
				speed = speedOnHorse;
			} else {
				speed = speedOnFoot;
			}
			// The check uses the position from before this frame's move, so the axe turns back one
			// frame after it comes within 0.5 units.
			float distance = Vector3.Distance (actualTargetPos, transform.position);
			if (distance < distanceCheck) {
				isReturning = true;
			}
			transform.position = Vector3.MoveTowards (transform.position, actualTargetPos, speed * Time.deltaTime);

		}


	}
	/// <summary>
	/// The direction sets both the spin sense in Update and a mirrored x scale.
	/// </summary>
	public void setDirection(bool right){
		moveToRightDirection = right;
		if (right) {
			transform.localScale = new Vector3 (1, 1, 1);
		} else {
			transform.localScale = new Vector3 (-1, 1, 1);
		}
	}
	public void onPlayerDead(){
		startFading = true;
	}
}
