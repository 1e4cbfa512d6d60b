/*
 * Drives the auto-running horse and rider of the endless runner. Each frame it moves the runner
 * right, turns elapsed time into metres for the HUD and distance achievements, probes ground and
 * obstacles, counts down the timed matrix mode and applies queued jump and axe-throw input. Input
 * comes from the W and Space keys or the public setters, is held in flags and is consumed in
 * Update after handlePlayerState has refreshed grounded. Gold, energy, matrix, immortality and
 * respawn events arrive through handlers subscribed in OnEnable, and hooks such as onAxeThrowen
 * and onFallOnGround complete a throw or a jump. Death is a one-way switch on alive; movement then
 * stops either at once (obstacle stop) or 0.85 s later.
 */
using System;
using System.Collections;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class RunnerController : MonoBehaviour, IPlayer {
	public GameObject runnerHelpBox;
	public GameObject runnerHelpBox2;
	public GameObject runnerHelpBox3;

	public Animator horseAnimator;
	public Animator janosikAnimator;
	public Animator energyAnimator;
	public Transform axeSpawnPoint;

	public ParticleSystem footStepParticles;
	public Transform footStepsParticlePosition1;
	public Transform footStepsParticlePosition2;

	public AudioClip[] horseFootstepSounds;
	public AudioClip horseStopSound;
	public AudioClip bodyFallSound;
	public AudioClip matrixActivationSound;
	public AudioClip matrixDeactivationSound;
	public AudioClip horseKilledSound;
	public AudioClip[] horseBreathSounds;

	public GameObject axeGlowPrefab;
	public GameObject weapon;
	public GameObject beltGlow;
	public GameObject bodyGlow;
	public GameObject axeGlow;

	public Transform obstacleCheck;
	public Transform groundCheck;
	public Transform groundCheck2;
	public LayerMask whatIsGround;
	public LayerMask whatIsObstacle;
	public bool grounded;
	public bool inFrontOfObstacle;
	private bool immortal;

	public bool moving = true;
	/// <summary>
	/// Units per second along x; the distance in metres is derived from elapsed time, not from this
	/// speed.
	/// </summary>
	private float speed = 7f;
	private float groundCheckRadius = 0.005f;
	private GameObject flyingAxe;
	private bool alive = true;
	private bool isAxeInAir;

	private bool upArrowPressed;
	private bool attackPressed;

	private const float JUMP_POWER = 6f;

	private bool inJumpProcess;

	//Matrix time
	private bool matrixActivated;
	private int energyCollected;
	/// <summary>
	/// Animators run at 1 / matrixTimeSpeed; both branches of setMatrixEffect set it to 1, so their
	/// speed stays 1.
	/// </summary>
	private float matrixTimeSpeed = 1f;
	private float matrixTimeTotal;
	private float matrixTimeLeft;
	private bool matrixDeactivationSoundPlayed;

	//Game data
	private int goldCollectedCount;

	private int distanceTraveled;

	//Double jump
	private bool doubleJumpReady = true;
	private EnergyGUIController energyGUIController;

	private Image CONTROLS_MATRIX_progress;
	private Text GOLD_COUNTER;

	private Text DIFFICULTY_TEXT;
	private Text METRES_COUNTER;

	private Image GOLD_ICON;

	//Infinite Runner stuff
	private InfiniteRunnerScene infiniteRunnerScene;

	private int cmIncrement = 10;
	/// <summary>
	/// Distance already credited for achievements, seeded in Start from the saved best distance, so
	/// thresholds passed in earlier runs are not reported again.
	/// </summary>
	private int beforeDistanceTraveled;
	private Transform thisTransform;

	/// <summary>
	/// Read once in Start; achievements are reported only if the Play Games session was
	/// authenticated at that moment.
	/// </summary>
	private bool authenticated;
	private float distanceTraveledInOneFrame = 0f;
	/// <summary>
	/// Accumulated seconds of live, unpaused running; distanceTraveled is this value times 11.
	/// </summary>
	private float distanceTraveledFloat = 0f;
	private GameObject createdHelpBox;

	private void Start () {
		thisTransform = transform;

		// Each matrix activation lasts 5 seconds.
		matrixTimeTotal = 5f;
		matrixTimeLeft = matrixTimeTotal;

		// These lookups go by object name, so the scene must contain SCENE_MANAGER and the named
		// HUD objects.
		infiniteRunnerScene = GameObject.Find("SCENE_MANAGER").GetComponent<InfiniteRunnerScene>();
		energyGUIController = GameObject.Find("SCENE_MANAGER").GetComponent<EnergyGUIController>();

		DIFFICULTY_TEXT = GameObject.Find("DIFFICULTY_TEXT").GetComponent<Text>();

		GOLD_COUNTER = GameObject.Find("GOLD_COUNTER").GetComponent<Text>();
		METRES_COUNTER = GameObject.Find("METRES_COUNTER").GetComponent<Text>();

		GOLD_ICON = GameObject.Find("GOLD_ICON").GetComponent<Image>();

		CONTROLS_MATRIX_progress = GameObject.Find ("CONTROLS_MATRIX_progress").GetComponent<Image> ();
		// Pushes the initial matrix and energy state to the energy GUI and starts the repeating
		// breath-sound loop.
		updateControls();
		playHorseBreathSound();

		beforeDistanceTraveled = UserDataManager.getInstance ().getMaxDistanceTraveled ();

		authenticated = PlayGamesPlatform.Instance.IsAuthenticated();
	}

	private void Update() {
		//Run
		if (moving) {
			// The runner keeps translating while paused or dead until moving is cleared; only the
			// counters below are gated.
			thisTransform.Translate(Vector3.right * Time.deltaTime * speed);
			if (!GameManager.getInstance().isGamePaused() && alive) {
				//move player
				distanceTraveledInOneFrame = Time.deltaTime;
				distanceTraveledFloat = distanceTraveledFloat + distanceTraveledInOneFrame;
				// Metres come from time, not position: 10 s of running gives 110 m.
				distanceTraveled = (int)(distanceTraveledFloat * 11f);
				METRES_COUNTER.text = distanceTraveled + " m";
				DIFFICULTY_TEXT.text = infiniteRunnerScene.getActualDifficulty() + "%";
				handleAchievemnets ();
			}
		}

		// Runs even after death, so the grounded animator flag keeps updating.
		handlePlayerState();

		if (!alive) {
			return;
		}

		if (matrixActivated) {
			if (matrixTimeLeft > 0) {
				matrixTimeLeft -= Time.deltaTime;
				CONTROLS_MATRIX_progress.fillAmount = matrixTimeLeft / matrixTimeTotal;

				// Plays the closing sound once, half a second before expiry; setMatrixEffect
				// resets the flag on each activation.
				if (matrixTimeLeft < 0.5 && !matrixDeactivationSoundPlayed ) {
					matrixDeactivationSoundPlayed = true;
					SoundManager.getInstance ().PlaySound (matrixDeactivationSound);
				}
			} else {
				// Fired every frame once time runs out, until the deactivation handler subscribed
				// in OnEnable clears matrixActivated.
				GamePlayEventsManager.FireMatrixDeactivationEvent();
			}
		}
        handleControls();
        if (upArrowPressed) {
			// A jump in the air spends the double jump, which returns on the next grounded frame.
			// If neither holds, upArrowPressed stays set until released or consumed, so a held W
			// jumps on landing.
			if (grounded || doubleJumpReady) {
				if (!grounded) {
					doubleJumpReady = false;
				}
				// The bool stays set until the horse lands (onFallOnGround), so the animator sees it.
				horseAnimator.SetBool ("doJump", true);
				// Only the vertical velocity is replaced; the current horizontal velocity is kept.
				GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, JUMP_POWER);
				upArrowPressed = false;
				inJumpProcess = true;

				// PlayerPrefs.GetInt returns 0 for a missing key, so this help box appears on the
				// first jump until the key is saved as 1.
				if (PlayerPrefs.GetInt ("runnerHelpBox2Shown") == 0) {
					showHelpBox (runnerHelpBox2);
					PlayerPrefs.SetInt ("runnerHelpBox2Shown", 1);
				}
			}
        }

		// The request is cleared even while an axe is airborne, so a press during a throw is
		// dropped, not queued.
		if (attackPressed) {
			attackPressed = false;
			if (!isAxeInAir) {
				// The axe itself is spawned later by onAxeThrowen, which also resets this bool.
				janosikAnimator.SetBool("doThrowAxe", true);
			}
		}
    }

	private void OnEnable() {
		GamePlayEventsManager.onGoldPickup += goldCollected;
		GamePlayEventsManager.onMatrixActivation += onMatrixActivated;
		GamePlayEventsManager.onMatrixDeactivation += onMatrixDeactivated;
		GamePlayEventsManager.onEnergyPickup += pickEnergy;
		GamePlayEventsManager.onPlayerImmortal += setImmortal;

		GUIEventsManager.onRespawn += onRespawn;
	}

	private void OnDisable() {
		GamePlayEventsManager.onGoldPickup -= goldCollected;
		GamePlayEventsManager.onMatrixActivation -= onMatrixActivated;
		GamePlayEventsManager.onMatrixDeactivation -= onMatrixDeactivated;
		GamePlayEventsManager.onEnergyPickup -= pickEnergy;
		GamePlayEventsManager.onPlayerImmortal -= setImmortal;

		GUIEventsManager.onRespawn -= onRespawn;
	}

	private void OnTriggerEnter2D(Collider2D other) {
		if (!alive) {
			return;
		}

		// Deactivation is fired before setDead because setDead returns early while immortal is
		// set; onCollision below then calls setDead again, which only repeats alive = false.
		if (immortal && other.transform.tag == "KillOnImmortal") {
			GamePlayEventsManager.FireMatrixDeactivationEvent ();
			setDead();
		}

		onCollision(other.transform.tag);
	}

	private void OnCollisionEnter2D(Collision2D other) {
		if (!alive) {
			return;
		}
		onCollision(other.transform.tag);
	}

	/// <summary>
	/// Clears immortal first so setDead cannot return early; a respawn therefore marks the current
	/// runner dead and fires the killed event if it was alive.
	/// </summary>
	private void onRespawn() {
		immortal = false;
		setDead();
	}

	/// <summary>
	/// The killed event, sound, animations and stop coroutine run only on the alive-to-dead
	/// transition, so further calls add nothing.
	/// </summary>
	private void setDead() {
		if (isImmortal()) {
			return;
		}

		if (alive) {
			GamePlayEventsManager.FirePlayerKilledEvent();
			SoundManager.getInstance().PlaySound(horseKilledSound);
			horseAnimator.SetTrigger("doDead");
			janosikAnimator.SetTrigger("fallFromHorse");
			StartCoroutine("stopAfterDeath");
		}
		alive = false;
	}

	/// <summary>
	/// Each threshold is reported once, when distance crosses it, and beforeDistanceTraveled moves
	/// up to the current distance. Going from 40 to 50 reports the 50 m achievement, while the 100
	/// m check in the same call fails until distance reaches 100; a saved best of 120 skips the 50
	/// and 100 reports.
	/// </summary>
	private void handleAchievemnets() {
		if (authenticated) {
			int distanceTraveled = getTraveledDistance();

			if (beforeDistanceTraveled < 50 && distanceTraveled >= 50) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_50";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 100 && distanceTraveled >= 100) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_100";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 250 && distanceTraveled >= 250) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_250";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 500 && distanceTraveled >= 500) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_500";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 750 && distanceTraveled >= 750) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_750";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 1000 && distanceTraveled >= 1000) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_1000";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 1250 && distanceTraveled >= 1250) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_1250";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 1500 && distanceTraveled >= 1500) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_1500";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 2000 && distanceTraveled >= 2000) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_2000";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}

			if (beforeDistanceTraveled < 5000 && distanceTraveled >= 5000) {
				var achievementId = "YOUR_ACHIEVEMENT_ID_RUNNER_5000";
				beforeDistanceTraveled = distanceTraveled;
				
				Social.ReportProgress (achievementId, 100.0f, (bool success) => {
					// handle success or failure
					if (success) {
						SoundManager.getInstance ().PlayAchievementSound ();
					}
				});
			}
		}
	}

	private void updateControls() {
		energyGUIController.updateControls (matrixActivated, energyCollected);
	}

	/// <summary>
	/// Both probes must overlap ground for grounded; a landing (false to true) plays a footstep
	/// sound.
	/// </summary>
	private void handlePlayerState() {
		bool groundCheckHit = (bool)Physics2D.OverlapCircle (new Vector2 (groundCheck.position.x, groundCheck.position.y),
						groundCheckRadius, whatIsGround);
		bool groundCheck2Hit = (bool)Physics2D.OverlapCircle (new Vector2 (groundCheck2.position.x, groundCheck2.position.y),
			groundCheckRadius, whatIsGround);

		if (!grounded && groundCheckHit && groundCheck2Hit) {
			SoundManager.getInstance ().PlayRandomSound (horseFootstepSounds);
		}

		grounded = groundCheckHit && groundCheck2Hit;
		if (grounded) {
			doubleJumpReady = true;
		}

        horseAnimator.SetBool("grounded", grounded);

		// The obstacle probe reuses the small ground-check radius.
		inFrontOfObstacle = (bool)Physics2D.OverlapCircle (new Vector2 (obstacleCheck.position.x, obstacleCheck.position.y),
			groundCheckRadius, whatIsObstacle);


		// A grounded, non-jumping, non-immortal runner touching an obstacle stops dead: unlike
		// setDead, movement ends at once and no killed sound is played.
		if (inFrontOfObstacle && grounded && alive && !inJumpProcess && !immortal) {
			horseAnimator.SetBool("doStop", true);
			GamePlayEventsManager.FirePlayerKilledEvent();
			alive = false;
			moving = false;
			janosikAnimator.SetTrigger("fallFromHorse");
			StartCoroutine("stopAfterDeath");
		}
	}

	/// <summary>
	/// Key down sets and key up clears each flag; Update clears a flag itself once it has acted on
	/// it.
	/// </summary>
	private bool handleControls() {
		if (Input.GetKeyDown (KeyCode.W)) {
			setUpArrowPressed (true);
		}

		if (Input.GetKeyDown (KeyCode.Space)) {
			setAttackPressed (true);
		}

		if (Input.GetKeyUp (KeyCode.W)) {
			setUpArrowPressed (false);
		}

		if (Input.GetKeyUp (KeyCode.Space)) {
			setAttackPressed (false);
		}

		return upArrowPressed;
	}

	/// <summary>
	/// Matrix mode is ended and any flying axe is notified first; the 0.85 s wait keeps the runner
	/// moving during the fall before it stops.
	/// </summary>
	private IEnumerator stopAfterDeath() {
		//deactivate the matrix mode
		GamePlayEventsManager.FireMatrixDeactivationEvent();
		if (flyingAxe != null) {
			flyingAxe.GetComponent<FlyingAxe>().onPlayerDead();
		}
		yield return new WaitForSeconds(0.85f);
		moving = false;
	}

	private void onCollision(string tag) {
		if (tag == "HorseObstacle" || tag == "KillOnImmortal") {
			setDead();
		}
	}

	private void setMagicObjectsGlow(bool active) {
		axeGlow.GetComponent<SpriteRenderer> ().enabled = active;
		beltGlow.GetComponent<SpriteRenderer> ().enabled = active;
		bodyGlow.GetComponent<SpriteRenderer> ().enabled = active;
	}


	private void playHorseBreathSound() {
		if (alive) {
			StartCoroutine("delayForBreathSoundCo");
		}
	}

	/// <summary>
	/// Loops through playHorseBreathSound; integer Random.Range excludes its maximum, so the gap is
	/// 5 to 9 whole seconds, and the loop ends once alive is false.
	/// </summary>
	IEnumerator delayForBreathSoundCo() {
		SoundManager.getInstance().PlayRandomSound(horseBreathSounds);
		yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
		playHorseBreathSound();
	}

	public void pickEnergy() {
		energyCollected++;

		// More than 3 energy is enough for matrix mode, which spends 4.
		if (energyCollected > 3 && PlayerPrefs.GetInt ("runnerHelpBox3Shown") == 0) {
			showHelpBox (runnerHelpBox3);
			PlayerPrefs.SetInt ("runnerHelpBox3Shown", 1);
		}

		updateControls();
	}

	public void playHorseRunningSound() {
		if (grounded) {
			SoundManager.getInstance().PlayRandomSound(horseFootstepSounds);
		}
	}

	public int getTraveledDistance() {
		return distanceTraveled;
	}

	/// <summary>
	/// Hides the held weapon, its sprite and its first child while a thrown axe is airborne, and
	/// shows them again when passed false.
	/// </summary>
	public void setAxeInAir(bool inAir) {
		isAxeInAir = inAir;
		weapon.SetActive(!isAxeInAir);
		weapon.GetComponent<SpriteRenderer>().enabled = !isAxeInAir;
		weapon.transform.GetChild(0).gameObject.SetActive(!isAxeInAir);
	}

	public void setUpArrowPressed (bool pressed) {
		upArrowPressed = pressed;
	}

	public void setAttackPressed(bool pressed) {
		attackPressed = pressed;
	}

	/// <summary>
	/// Resets the throw flag so the animator does not repeat the throw, spawns the flying axe
	/// facing right and keeps it for stopAfterDeath.
	/// </summary>
	public void onAxeThrowen() {
		janosikAnimator.SetBool("doThrowAxe", false);
		//spawn object
		flyingAxe = Instantiate(axeGlowPrefab, axeSpawnPoint.position, axeSpawnPoint.rotation);
		//set direction
		flyingAxe.GetComponent<FlyingAxe>().setDirection(true);
		setAxeInAir(true);
	}

	/// <summary>
	/// Clearing inJumpProcess re-enables the obstacle stop check in handlePlayerState.
	/// </summary>
	public void onFallOnGround() {
		horseAnimator.SetBool ("doJump", false);
		inJumpProcess = false;
	}

	public void playFootStepParticlesFront() {
		if (grounded) {
			Instantiate(footStepParticles, footStepsParticlePosition1.position, footStepsParticlePosition1.rotation);
		}
	}

	public void playFootStepParticlesRear() {
		if (grounded) {
			Instantiate(footStepParticles, footStepsParticlePosition2.position, footStepsParticlePosition2.rotation);
		}
	}

	/// <summary>
	/// The arguments are ignored; every kill goes through setDead and so is blocked while immortal.
	/// </summary>
	public void killPlayer(string deadAnim, bool bullet) {
		setDead();
	}

	public bool isAlive() {
		return alive;
	}

	public Transform getTransform() {
		return thisTransform;
	}

	/// <summary>
	/// The runner is never invisible and always faces right, matching its rightward movement.
	/// </summary>
	public bool isInvisible() {
		return false;
	}

	// Gold collecting

	public void goldCollected() {
		// Gold picked up after death is not counted; the counter reads, for example, x 3.
		if (isAlive()) {
			GOLD_ICON.GetComponent<Animator> ().SetBool("isPuls", true);
			goldCollectedCount++;
			GOLD_COUNTER.text = "x " + goldCollectedCount;
		}
	}

	public int getCollectedCoins() {
		return goldCollectedCount;
	}

	//not used
	public int getBulletsCount() { return 0; }

	public int getMaxBulletsCount() { return 0; }

	public void pickAmmo(){}

	public float getActualSpeed() {
		return speed;
	}

	public bool isLookingRight() {
		return true;
	}

	public Animator getAnimator() {
		return janosikAnimator;
	}

	public bool isMatrixActivated() {
		return matrixActivated;
	}

	public int getEnergyCollectedCount() {
		return energyCollected;
	}

	private void onMatrixActivated() {
		setMatrixEffect (true);
	}

	private void onMatrixDeactivated() {
		setMatrixEffect (false);
	}

	/// <summary>
	/// Places the help 7 units right and 2 up, slows the game to 0.15 and hides it via Invoke,
	/// which runs on scaled time: 0.75 s at 0.15 is about 5 s of real time.
	/// </summary>
	private void showHelpBox(GameObject dialogPrefab) {
		var offsetPosition = new Vector3 (this.transform.position.x + 7, this.transform.position.y + 2, this.transform.position.z);
		createdHelpBox = Instantiate(dialogPrefab, offsetPosition, transform.rotation);
		createdHelpBox.GetComponent<RunnerHelp>().background.SetActive(true);
		createdHelpBox.GetComponent<RunnerHelp>().textObject.SetActive(true);

		Time.timeScale = 0.15f;
		Invoke ("hideHelp", 0.75f);
	}

	private void hideHelp() {
		Destroy (createdHelpBox);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Repeated activation or deactivation is ignored. Activation needs more than 3 energy and
	/// spends 4 (5 becomes 1); with less it does nothing and matrixActivated stays false.
	/// </summary>
	private void setMatrixEffect(bool active) {
		if (active && matrixActivated) {
			return;
		}

		if (!active && !matrixActivated) {
			return;
		}
		
		if (active) {
			if (energyCollected > 3) {

				if (PlayerPrefs.GetInt ("runnerHelpBoxShown") == 0) {
					showHelpBox (runnerHelpBox);
					PlayerPrefs.SetInt ("runnerHelpBoxShown", 1);
				}
				matrixDeactivationSoundPlayed = false;

				GamePlayEventsManager.FirePlayerImmortalEvent (true);
				// Restores the full 5 s, so each activation gets the whole duration.
				matrixTimeLeft = matrixTimeTotal;
				energyAnimator.SetTrigger ("doActivation");
				matrixTimeSpeed = 1f;
				horseAnimator.speed = 1/matrixTimeSpeed;
				janosikAnimator.speed = 1/matrixTimeSpeed;
				energyCollected = energyCollected - 4;
				matrixActivated = true;
				updateControls ();
				setMagicObjectsGlow (true);
				SoundManager.getInstance ().PlaySound (matrixActivationSound);

			}

		}
		else {
			GamePlayEventsManager.FirePlayerImmortalEvent (false);
			matrixTimeSpeed = 1f;
			// Also resets Time.timeScale, which showHelpBox lowers.
			Time.timeScale = 1f;
			horseAnimator.speed = 1f;
			janosikAnimator.speed = 1f;
			matrixActivated = false;
			setMagicObjectsGlow (false);
			updateControls ();
		}
	}

	public void onHorseStop() {
			SoundManager.getInstance ().PlaySound (horseStopSound);
	}

	/// <summary>
	/// Ends matrix mode when the rider hits the ground.
	/// </summary>
	public void bodyFall() {
		SoundManager.getInstance().PlaySound(bodyFallSound);
		GamePlayEventsManager.FireMatrixDeactivationEvent();
	}

	public bool isImmortal() {
		return immortal;
	}

	public void setImmortal(bool immortal) {
		this.immortal = immortal;
	}
}
