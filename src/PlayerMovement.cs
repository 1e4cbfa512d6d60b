/*
 * Runs a 2D side-scrolling player in Unity. Each frame it reads key and on-screen button flags,
 * probes for ground, obstacles and pushable objects with small overlap circles, moves the
 * transform directly, and lets the Rigidbody2D handle jumps and falls. FixedUpdate applies push
 * forces. Update runs, in order: the power-mode countdown, handlePlayerState, handleControls,
 * movement, jump, attack, fire and kinematic path following. A timed power mode ("matrix") spends
 * four energy, slows Time.timeScale and enables skills, and ends when the countdown fires the
 * deactivation event. Death, lives and checkpoint respawn are coordinated through
 * GamePlayEventsManager and GUIEventsManager handlers subscribed in OnEnable.
 */
using System;
using System.Collections;
using Enums;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class PlayerMovement : MonoBehaviour, IPlayer
{
	/// <summary>
	/// Shown while the power mode runs; SetValaskaTrail ignores hide requests while matrixActivated
	/// is true.
	/// </summary>
	public Trail valaskaTrail;

	[Tooltip("Wheter player looks right or left.")]
	bool isLookingRight = true;

	/// <summary>
	/// Update does nothing while false. killPlayer sets it false and returns early if it is already
	/// false, so a life ends only once. showBody sets it back to true.
	/// </summary>
	public bool isAlive = true;
	/// <summary>
	/// Objects of this mass or heavier get zero push force in FixedUpdate.
	/// </summary>
	private float maxMassToPush = 2000f;
	public GameObject visualBody;

	public Animator animator;
	public Animator energyAnimator;
	/// <summary>
	/// Taken in Start from the Animator on the CONTROLS_FIRE_PROGRESS image; it drives the reload
	/// indicator.
	/// </summary>
	private Animator reloadAnimator;

	/// <summary>
	/// The three ground probes: the player is grounded if any non-trigger collider on whatIsGround
	/// overlaps any one of them.
	/// </summary>
	public Transform groundCheck;
	public Transform groundCheck2;
	public Transform groundCheck3;
	public Transform obstacleCheck;
	public Transform pushableCheck;

	public LayerMask whatIsGround;
	public LayerMask whatIsObstacle;
	public LayerMask whatIsPushable;
	/// <summary>
	/// The obstacle and pushable probes use this radius too.
	/// </summary>
	private float groundCheckRadius = 0.009f;

	public Transform climbJumpPosition;

	/// <summary>
	/// Starts true, so the player cannot move until enableInput is called. Update still tracks
	/// ground and falling while this is set.
	/// </summary>
	private bool inputDisabled = true;

	public bool canMove = true;

	// Bullets and weapon
	public GameObject bulletPrefab;
	public Transform bulletSpawnPosition;
	public GameObject bloodEffect;
	public GameObject axeGlowPrefab;
	public SpriteRenderer pistol;

	public GameObject darkness;

	/// <summary>
	/// Speed of the kinematic path following in Update, in units per scaled second.
	/// </summary>
	public float moveSpeed;
	/// <summary>
	/// While true, Update moves the player along points and handlePlayerState forces grounded to
	/// true.
	/// </summary>
	public bool isKinematicMoving;

	public Transform footStepsParticlePosition;
	public Transform bloodParticlesPositionTorso;

	public bool animateFootParticles;

	/// <summary>
	/// 1 normally and 0.5 during the power mode. matrixActivation restores Time.timeScale to this
	/// value after the opening freeze.
	/// </summary>
	private float matrixTimeSpeed = 1f;
	private float matrixJumpCoef = 1f;
	/// <summary>
	/// pickAmmo clamps to this value. updateControls has five ammo icons and colors counts 0 to 5.
	/// </summary>
	public int maxBulletsCount = 5;

	// Particles
	public ParticleSystem footStepParticles;

	public ParticleSystem bloodParticles;

	//Sounds
	public AudioClip matrixActivationSound;
	public AudioClip matrixDeactivationSound;
	public AudioClip footstepFx;
	public AudioClip axeAttackSound;
	public AudioClip[] jumpSounds;

	// Inner variables
	private float actualSpeed;

	public GameObject weapon;
	public GameObject beltGlow;
	public GameObject weaponGlow;
	public GameObject bodyGlow;

	[Header("Magic Objects")]
	public Transform flyingAxeTarget;

	[Header("Other")]
	private Transform checkpointPosition;

	private bool immortal = false;
	private GameObject flyingAxe;
	/// <summary>
	/// Counted in frames of actual movement. Past 15 frames the walk becomes a run, so the change
	/// comes about a quarter second in at 60 fps.
	/// </summary>
	private int START_RUN_AFTER_DELAY = 15;

	/// <summary>
	/// The progress bar shows matrixTimeLeft / matrixTimeTotal. Both are reloaded from the magic
	/// duration skill on each activation.
	/// </summary>
	private float matrixTimeTotal;
	private float matrixTimeLeft;

	private CameraZoom cameraZoom;

	private bool isPushingObject;

	/// <summary>
	/// Held-button flags. The setXPressed methods write them, from on-screen buttons or from
	/// handleControls for the keyboard.
	/// </summary>
	private bool upArrowPressed;
	public bool leftArrowPressed;
	public bool leftArrowPressedTest;
	public bool rightArrowPressed;
	private bool attackPressed, firePressed, actionPressed;

	/// <summary>
	/// Blocks a second flying axe until setAxeInAir(false) is called from outside this class.
	/// </summary>
	private bool isAxeInAir;
	private bool inFrontOfObstacle;
	private bool inFrontOfPushable;
	public bool grounded;
	/// <summary>
	/// Cooldown flags, each held true for 0.5 scaled seconds by its coroutine.
	/// </summary>
	private bool delayForJump;
	private bool delayForAttack;
	/// <summary>
	/// True while inside a ClimbJump trigger; the jump checks it to choose a climb jump over a
	/// normal one.
	/// </summary>
	private bool clibmJump;
	/// <summary>
	/// Set when a jump starts and cleared on landing; while set and airborne, horizontal speed is
	/// divided by 1.1.
	/// </summary>
	private bool jumpPressedAndNotGroundedYet;

	private bool isNearMechanicTrigger;
	private MechanicTrigger actualMechanicTrigger;

	private bool invisible;

	/// <summary>
	/// These counters count Update frames, not seconds, so their timing depends on frame rate.
	/// </summary>
	private int startRunCounter;
	private int fallingTime;
	private int idleCounter;
	private int actualRandomIdleTimeToReach;

	private int bulletsCount;
	private bool pistolLoaded;

	/// <summary>
	/// A two-point path taken from the last ClimbJump trigger. Update walks it while
	/// isKinematicMoving is true.
	/// </summary>
	private Transform currentPoint;
	private Transform[] points;
	private int pointSelection;

	/// <summary>
	/// Frames of downward velocity while airborne. Landing after more than 48 such frames kills the
	/// player unless the power mode is on; at 60 fps that is about 0.8 s of falling.
	/// </summary>
	readonly int fallToKillLimit = 48;
	
	// GUI
	Color unactiveControlsColor = new Color(1f, 1f, 1f, 0.6f);
	Color activeControlsColor = new Color(1f, 1f, 1f, 0.9f);

	/// <summary>
	/// Persisted in PlayerPrefs on every change, so energy carries across levels and sessions.
	/// </summary>
	private int energyCollected;
	private bool matrixDeactivationSoundPlayed;
	
	EnergyGUIController energyGUIController;
	
	public Image button_LEFT;
	public Image button_RIGHT;
	Image button_UP;
	Image button_FIRE;
	Image button_ACTION;
	Image button_ATTACK;
	Image button_FIRE_PROGRESS;

	// Matrix
	Image CONTROLS_MATRIX_1;
	Image CONTROLS_MATRIX_2;
	Image CONTROLS_MATRIX_3;
	Image CONTROLS_MATRIX_4;
	Image CONTROLS_MATRIX_GLOW;
	Image CONTROLS_MATRIX_progress;
	Image CONTROLS_MATRIX_whole;

	// Ammo
	Image AMMO_1;
	Image AMMO_2;
	Image AMMO_3;
	Image AMMO_4;
	Image AMMO_5;

	// Gold
	Text GOLD_COUNTER;
	Image GOLD_ICON;

	// Lifes
	Text LIFES_COUNT;
	Image LIFES_ICON;

	/// <summary>
	/// Once set by onLevelCompleted, Update returns at once for the rest of the level.
	/// </summary>
	bool levelComplted;

	Rigidbody2D myRigidBody;

	/// <summary>
	/// Animator parameter names; they must match the Animator Controller exactly or SetBool has no
	/// effect.
	/// </summary>
	const string ANIM_WALKING = "Walking"; 
	const string ANIM_RUNNING = "Running"; 
	const string ANIM_JUMP = "IsJump"; 
	const string ANIM_GROUNDED = "IsGrounded"; 
	const string ANIM_FALL = "IsFall"; 
	const string ANIM_IN_AIR = "InAir"; 
	const string ANIM_CLIMBJUMP = "IsClimbJump"; 
	const string ANIM_ATTACK = "IsAttack"; 
	const string ANIM_FIRE = "IsFire";

	/// <summary>
	/// Hashed IDs for trigger and bool parameters, so those calls skip string hashing each time.
	/// </summary>
	static readonly int anim_doActivation = Animator.StringToHash("doActivation");
	static readonly int anim_doDeadRun = Animator.StringToHash("doDeadRun");
	static readonly int anim_startPush = Animator.StringToHash("startPush");
	static readonly int anim_doLoadPistol = Animator.StringToHash("doLoadPistol");
	static readonly int anim_stopPush = Animator.StringToHash("stopPush");
	static readonly int anim_reload = Animator.StringToHash("reload");
	static readonly int anim_loaded = Animator.StringToHash("loaded");
	static readonly int anim_start = Animator.StringToHash("start");

	/// <summary>
	/// Bounds for the idle wait in frames. The integer Random.Range excludes the max, so the wait
	/// is 100 to 299.
	/// </summary>
	const int IDLE_MIN_TIME = 100;
	const int IDLE_MAX_TIME = 300;

	/// <summary>
	/// Set directly as the vertical velocity; horizontal velocity is kept.
	/// </summary>
	const float JUMP_POWER = 10f;
	const float RUNNING_SPEED = 5.5f;
	const float WALKING_SPEED = 2f;

	/// <summary>
	/// Landing after more than this many frames of falling sets IsFall.
	/// </summary>
	const float MIN_FALLING_TIME = 10f;
	/// <summary>
	/// Frames spent airborne with zero vertical velocity while a direction is held. Past 7 it
	/// starts an automatic climb.
	/// </summary>
	int playerStackedCounter;
	bool inClimbingAnimation;
	Vector2 climbPosition = new Vector2(0, 0);
	bool isLoadingPistol;

	/// <summary>
	/// The object last entered through a Pushable trigger; cleared when that trigger is left.
	/// </summary>
	private GameObject pushingObject;
	bool playerWasKilled;

	bool matrixActivated;

	/// <summary>
	/// Subscribes twelve handlers to static events. OnDisable removes the same twelve, so a
	/// disabled or destroyed player no longer receives them.
	/// </summary>
	void OnEnable()
	{
		GamePlayEventsManager.onGoldPickup += goldCollected;
		GamePlayEventsManager.onMatrixActivation += onMatrixActivated;
		GamePlayEventsManager.onMatrixDeactivation += onMatrixDeactivated;
		GamePlayEventsManager.onEnergyPickup += pickEnergy;
		GamePlayEventsManager.onAmmoPickup += pickAmmo;
		GamePlayEventsManager.onPlayerImmortal += setImmortal;
		GamePlayEventsManager.onCheckpointReached += onCheckpointReached;
		GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
		GamePlayEventsManager.onLevelCompleted += onLevelCompleted;
		GUIEventsManager.onLifeBought += onLifeBought;
		GUIEventsManager.onAddWatched += onAddWatched;
		GUIEventsManager.onRespawn += onRespawn;
	}

	void OnDisable()
	{
		GamePlayEventsManager.onGoldPickup -= goldCollected;
		GamePlayEventsManager.onMatrixActivation -= onMatrixActivated;
		GamePlayEventsManager.onMatrixDeactivation -= onMatrixDeactivated;
		GamePlayEventsManager.onEnergyPickup -= pickEnergy;
		GamePlayEventsManager.onAmmoPickup -= pickAmmo;
		GamePlayEventsManager.onPlayerImmortal -= setImmortal;
		GamePlayEventsManager.onCheckpointReached -= onCheckpointReached;
		GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
		GamePlayEventsManager.onLevelCompleted -= onLevelCompleted;
		GUIEventsManager.onLifeBought -= onLifeBought;
		GUIEventsManager.onAddWatched -= onAddWatched;
		GUIEventsManager.onRespawn -= onRespawn;
	}

	/// <summary>
	/// Finds scene objects by exact name. Any missing name fails with a NullReferenceException,
	/// except the lives UI, which exists only in CAMPAIGN and is null-checked wherever it is used.
	/// </summary>
	void Start()
	{
		valaskaTrail.Hide();

		myRigidBody = GetComponent<Rigidbody2D>();

		// Reset points and lifes 
		GameDataManager.getInstance ().ResetCoinsEarnedInLevel ();

		// Init checkpoints and position
		CheckpointGillotine firstCheckpoint = GameObject.Find ("SCENE_MANAGER").GetComponent<ISceneManager>().getInitialCheckpoint ();
		// Without an initial checkpoint, checkpointPosition stays null until setPositionOnGilotine
		// gets one from GameManager.
		if (firstCheckpoint!=null) {
			this.checkpointPosition = firstCheckpoint.respawnPosition;
			firstCheckpoint.setAsInitial ();
		}

		animateFootParticles = GameManager.getInstance ().getUseEffects ();

		matrixTimeTotal = GameDataManager.getInstance().skill_magic_duration.getActualValue();
		matrixTimeLeft = matrixTimeTotal;

		// Axe distance skill
		flyingAxeTarget.localPosition = new Vector2 (GameDataManager.getInstance().skill_axe_distance.getActualValue(), 0f);

		// Taking care about controls
		energyGUIController = GameObject.Find ("SCENE_MANAGER").GetComponent<EnergyGUIController>();

		button_LEFT = GameObject.Find ("CONTROLS_LEFT").GetComponent<Image> ();
		button_RIGHT = GameObject.Find ("CONTROLS_RIGHT").GetComponent<Image> ();
		button_UP = GameObject.Find ("CONTROLS_UP").GetComponent<Image> ();
		button_FIRE = GameObject.Find ("CONTROLS_FIRE").GetComponent<Image> ();
		button_ATTACK = GameObject.Find ("CONTROLS_ATTACK").GetComponent<Image> ();
		button_ACTION = GameObject.Find ("CONTROLS_ACTION").GetComponent<Image> ();
		// Hidden until a MechanicTrigger is entered; SwitchAttackActionButtons swaps it with the
		// attack button.
		button_ACTION.gameObject.SetActive(false);
		button_FIRE_PROGRESS = GameObject.Find ("CONTROLS_FIRE_PROGRESS").GetComponent<Image> ();

		CONTROLS_MATRIX_1 = GameObject.Find ("CONTROLS_MATRIX_1").GetComponent<Image> ();
		CONTROLS_MATRIX_2 = GameObject.Find ("CONTROLS_MATRIX_2").GetComponent<Image> ();
		CONTROLS_MATRIX_3 = GameObject.Find ("CONTROLS_MATRIX_3").GetComponent<Image> ();
		CONTROLS_MATRIX_4 = GameObject.Find ("CONTROLS_MATRIX_4").GetComponent<Image> ();
		CONTROLS_MATRIX_GLOW = GameObject.Find ("CONTROLS_MATRIX_GLOW").GetComponent<Image> ();
		CONTROLS_MATRIX_progress = GameObject.Find ("CONTROLS_MATRIX_progress").GetComponent<Image> ();
		CONTROLS_MATRIX_whole = GameObject.Find ("CONTROLS_MATRIX_whole").GetComponent<Image> ();

		GOLD_COUNTER = GameObject.Find ("GOLD_COUNTER").GetComponent<Text> ();
		GOLD_ICON = GameObject.Find ("GOLD_ICON").GetComponent<Image> ();

		AMMO_1 = GameObject.Find ("AMMO_1").GetComponent<Image> ();
		AMMO_2 = GameObject.Find ("AMMO_2").GetComponent<Image> ();
		AMMO_3 = GameObject.Find ("AMMO_3").GetComponent<Image> ();
		AMMO_4 = GameObject.Find ("AMMO_4").GetComponent<Image> ();
		AMMO_5 = GameObject.Find ("AMMO_5").GetComponent<Image> ();

		if (GameManager.getInstance ().getGameState () == GameState.CAMPAIGN) {
			LIFES_COUNT = GameObject.Find ("LIFES_COUNT").GetComponent<Text> ();
			LIFES_ICON = GameObject.Find ("LIFES_ICON").GetComponent<Image> ();
		}

		GameDataManager.getInstance ().resetLifesLeftOnLevelStart ();
		updateLifesCountText ();

		reloadAnimator = button_FIRE_PROGRESS.transform.gameObject.GetComponent<Animator>();
		energyCollected = PlayerPrefs.GetInt(UserDataManager.KEY_ENERGY_COLLECTED);
		// Invoke uses scaled time, so the GUI refresh waits 0.5 s of game time.
		Invoke ("StartWithDelay", .5f);

		updateRandomTimeForIdleFunAnim ();

		jumpPressedAndNotGroundedYet = false;

		cameraZoom = Camera.main.transform.GetComponent<CameraZoom>();

		// With the collider off, the axe only hits during the window between WeaponActivated and
		// WeaponDeactivated.
		WeaponDeactivated();
		isAxeInAir = false;

		if (bulletsCount > 0) {
			pistolLoaded = true;
			animator.SetBool ("hasAmmo", true);
			animator.SetBool ("isAmmoLoaded", true);
		}

		// Must run after every UI reference above is assigned, because updateControls touches the
		// fire button, the ammo icons and energyGUIController.
		updateControls ();

		setMagicObjectsGlow (false);
	}

	/// <summary>
	/// Kills the player, which leads to the respawn flow. Nothing happens if the player is already
	/// dead, because killPlayer returns early.
	/// </summary>
	void onRespawn () {
		killPlayer ();
	}

	private void StartWithDelay() {
		energyGUIController.updateControls (isMatrixActivated (), energyCollected);
	}

	/// <summary>
	/// Shared by the bought-life and watched-ad paths. It clears the game-over flag and sets
	/// timeScale to 5; showBody or onIntroStart later sets it back to 1.
	/// </summary>
	void continueInLevel () {
		animator.SetBool ("noMoreLives", false);
		Time.timeScale = 5;
		StartAgainFromCheckpoint ();
	}

	void onAddWatched () {
		continueInLevel ();
	}

	void onLifeBought () {
		continueInLevel ();
	}

	public void onIntroStart() {
		Time.timeScale = 1f;
		if (playerWasKilled) {
		}
	}

	/// <summary>
	/// Does nothing in SURVIVAL mode. Zero lives left still respawns; only a negative count sets
	/// noMoreLives, which continueInLevel clears.
	/// </summary>
	void StartAgainFromCheckpoint()
	{
		if (GameManager.getInstance().getGameState() == GameState.SURVIVAL)
		{
			return;
		}

		if (matrixActivated) {
			setMatrixEffect (false);
		}

		if (GameDataManager.getInstance().getLifesLeft() >= 0) {
			// The animator stays frozen until setPositionOnGilotine sets its speed back to 1.
			animator.speed = 0f;

			if (!isLookingRight)
			{
				this.transform.localScale = new Vector3(1f, 1f, 1f);
				isLookingRight = true;
			}

			updateLifesCountText ();
			setPositionOnGilotine ();
		} else {
			animator.SetBool ("noMoreLives", true);
		}
	}

	/// <summary>
	/// Prefers GameManager's current checkpoint and falls back to the one stored earlier. One of
	/// them must exist, or the position lookup dereferences null.
	/// </summary>
	public void setPositionOnGilotine() {
		CheckpointGillotine actualCheckpoint = GameManager.getInstance ().getActualCheckpoint ();

		GamePlayEventsManager.FirePlayerRespawnedEvent ();

		SoundManager.getInstance().PlaySound(SoundManager.getInstance().teleportSound);
		if (actualCheckpoint != null) {
			this.checkpointPosition = actualCheckpoint.respawnPosition;
		}

		this.transform.position = checkpointPosition.transform.position;
		animator.speed = 1f;
	}

	public void showBody() {
		animator.speed = 1f;
		Time.timeScale = 1f;
		isAlive = true;
	}

	/// <summary>
	/// Hides the body and respawns 0.5 scaled seconds later through StartAgainFromCheckpoint.
	/// </summary>
	public void hideBody() {
		animator.speed = 0f;
		visualBody.SetActive (false);
		Invoke ("StartAgainFromCheckpoint", 0.5f);
	}

	/// <summary>
	/// Handles the event that killPlayer raises. It clears every held input so a button held at
	/// death does not carry over into the respawn, and input stays off until enableInput is called.
	/// </summary>
	void onPlayerKilled ()
	{
		playerWasKilled = true;
		reloadAnimator.SetBool (anim_reload, false);
		setPlayerCanMove (false);
		inputDisabled = true;
		ResetControls ();
	}

	void updateLifesCountText () {
		if (LIFES_COUNT != null) {
			LIFES_COUNT.text = "x " + GameDataManager.getInstance ().getLifesLeft ();
		}
	}

	/// <summary>
	/// Plays the lives animations. The text updates 0.5 s later, and the triggers are reset 0.01 s
	/// after that so they do not fire again.
	/// </summary>
	void onCheckpointReached ()
	{
		if (LIFES_ICON != null) {
			LIFES_ICON.GetComponent<Animator> ().SetTrigger (anim_start);
			LIFES_COUNT.GetComponent<Animator> ().SetTrigger (anim_start);
			Invoke ("onCheckpointHookFell", 0.5f);
		}
	}

	void onCheckpointHookFell () {
		updateLifesCountText ();
		Invoke ("resetLifesAnimatorTriggers", 0.01f);
	}

	void resetLifesAnimatorTriggers () {
		if (LIFES_ICON != null) {
			LIFES_ICON.GetComponent<Animator> ().ResetTrigger (anim_start);
			LIFES_COUNT.GetComponent<Animator> ().ResetTrigger (anim_start);
		}
	}

	public Animator getAnimator()
	{
		return this.animator;
	}

	/// <summary>
	/// Ignored while dead. The counter shows the level's coins from GameDataManager, not a count
	/// kept here.
	/// </summary>
	public void goldCollected()
	{
		if (isAlive) {
			GOLD_ICON.GetComponent<Animator> ().SetBool("isPuls", true);
			GOLD_COUNTER.text = "x " + GameDataManager.getInstance().getCoinsEarnedInLevel();
		}
	}

	public int getBulletsCount() {
		return bulletsCount;
	}

	bool IPlayer.isAlive()
	{
		return isAlive;
	}

	public Transform getTransform()
	{
		return transform;
	}

	public bool isInvisible()
	{
		return invisible;
	}

	public int getMaxBulletsCount() {
		return maxBulletsCount;
	}

	// --------------- Physics and movements ---------------

	float getSuperJumpCoef()
	{
		if (isMatrixActivated())
		{
			return 1.5f;
		}

		return 1f;
	}

	// ---------------- UPDATE --------------------

	void FixedUpdate()
	{
		if (inFrontOfPushable)
		{
			if ((isLookingRight && rightArrowPressed) || (!isLookingRight && leftArrowPressed))
			{
				onRunningStopped();

				if (!isPushingObject)
				{
					isPushingObject = true;
					animator.SetTrigger(anim_startPush);
				}

				if (pushingObject != null)
				{
					int pushDirection = isLookingRight ? 1 : -1;
					float pushAmplitude = 1f;
					float weight = pushingObject.GetComponent<Rigidbody2D>().mass;

					if (weight > maxMassToPush)
					{
						pushAmplitude = 0f;
					}
					else
					{
						// amplitude = (2000 - m) / 2000 and force = 7 * m * amplitude. For m = 500
						// the force is 2625; for m = 1000 it is 3500, the peak; for m = 2000 or
						// more it is 0.
						pushAmplitude = (maxMassToPush - weight) / maxMassToPush;
					}

					float pushPowerForce = 7f * weight * pushAmplitude;

					pushingObject.GetComponent<Rigidbody2D>().AddForce(pushDirection * Vector3.right * pushPowerForce);
				}
			}
		}
	}

	/// <summary>
	/// The weapon glow always shows with the power. The body glow needs invisible and the belt glow
	/// needs immortal, so this must run after setMatrixEffect sets those flags.
	/// </summary>
	void setMagicObjectsGlow(bool active)
	{
		if (active)
		{
			weaponGlow.GetComponent<SpriteRenderer>().enabled = true;

			if (invisible)
			{
				bodyGlow.GetComponent<SpriteRenderer>().enabled = true;
			}

			if (immortal)
			{
				beltGlow.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		else
		{
			beltGlow.GetComponent<SpriteRenderer>().enabled = false;
			weaponGlow.GetComponent<SpriteRenderer>().enabled = false;
			bodyGlow.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	void Update()
	{
		if (levelComplted) {
			return;
		}

		if (!isAlive)
		{
			return;
		}

		// The countdown uses scaled deltaTime, so at timeScale 0.5 a 5-second skill lasts about 10
		// real seconds. The warning sound plays once when 0.4 s remain; setMatrixEffect resets its
		// flag.
		if (matrixActivated) {
			if (matrixTimeLeft > 0) {
				matrixTimeLeft -= Time.deltaTime;
				CONTROLS_MATRIX_progress.fillAmount = matrixTimeLeft/matrixTimeTotal;

				if (matrixTimeLeft < 0.4 && !matrixDeactivationSoundPlayed) {
					matrixDeactivationSoundPlayed = true;
					SoundManager.getInstance().PlaySound(matrixDeactivationSound);
				}
			} else {
				GamePlayEventsManager.FireMatrixDeactivationEvent ();
			}
		}

		// Handling all necessary control situations like jumps, platforms... Not Input!
		handlePlayerState();

		bool anyInputPressed = handleControls();

		// Returns after state and controls are updated, so ground and fall tracking continue while
		// input is off.
		if (inputDisabled)
		{
			return;
		}

		// Idle animations and player time counter
		if (anyInputPressed)
		{
			idleCounter = 0;
		}
		else
		{
			idleCounter ++;

			if (idleCounter > actualRandomIdleTimeToReach)
			{
				playRandomIdleFunAnimation ();
			}
		}

		// Movement
		float thisMoveSpeed = 0f;
		string anim = ANIM_WALKING;

		// Drops a press away from the pushed object, so the player cannot turn around while
		// pushing.
		if (isPushingObject)
		{
			if (rightArrowPressed && !isLookingRight)
			{
				rightArrowPressed = false;
			}

			if (leftArrowPressed && isLookingRight)
			{
				leftArrowPressed = false;
			}
		}

		// Check if player is stacked in platform
		if (!grounded && myRigidBody.velocity.y == 0) {
			if (leftArrowPressed || rightArrowPressed) {
				playerStackedCounter += 1;
			}
		} else {
			playerStackedCounter = 0;
		}

		if (inClimbingAnimation) {
			// Moves toward the climb target at 1 unit per scaled second and ends within 0.1 of it.
			float step = 1f * Time.deltaTime;
			transform.position = Vector2.MoveTowards((Vector2)transform.position, climbPosition, step);
			if (Vector2.Distance((Vector2)transform.position, climbPosition) < 0.1) {
				inClimbingAnimation = false;
			}
		}

		// The target is 0.5 forward and 1.5 up from the current position. Kinematic mode stops
		// gravity from fighting the move, and forceStopClimbing ends it after 2 s if nothing else
		// has.
		if (playerStackedCounter > 7 && !inClimbingAnimation) {
			inClimbingAnimation = true;
			canMove = false;
			myRigidBody.isKinematic = true;
			Vector2 climbDistance = new Vector2(.5f, 1.5f);
			float looking = isLookingRight ? 1 : -1;
			climbPosition = new Vector2(transform.position.x + climbDistance.x * looking, transform.position.y + climbDistance.y);

			animator.SetBool ("climb", true);

			Invoke ("forceStopClimbing", 2f);
		}

		if (canMove && (leftArrowPressed || rightArrowPressed))
		{
			// Walk at 2 until more than 15 moving frames have passed, then run at 5.5.
			// onRunningStopped resets the counter whenever movement stops.
			if (startRunCounter > START_RUN_AFTER_DELAY) {
				thisMoveSpeed = RUNNING_SPEED;
				anim = ANIM_RUNNING;
				animator.SetBool (anim, true);
			} else {
				thisMoveSpeed = WALKING_SPEED;
				anim = ANIM_WALKING;
				animator.SetBool (anim, true);
			}

			float matrixSpeedCoef = isMatrixActivated () ? .5f : 1f;
			thisMoveSpeed *= matrixSpeedCoef;

			// Mid air
			if (!grounded && jumpPressedAndNotGroundedYet) {
				// After a jump, a run of 5.5 drops to 5.5 / 1.1 = 5 while airborne.
				thisMoveSpeed /= 1.1f;
			}

			// Speed is zeroed only when pressing toward an obstacle the player is facing.
			if (inFrontOfObstacle)
			{
				if (isLookingRight && rightArrowPressed)
				{
					thisMoveSpeed = 0f;
					onRunningStopped();
				}

				if (!isLookingRight && leftArrowPressed)
				{
					thisMoveSpeed = 0f;
					onRunningStopped();
				}
			}

			// startRunCounter grows only on frames that actually move, so pushing into a wall
			// never turns into a run.
			if (thisMoveSpeed > 0f)
			{
				startRunCounter += 1;
				animator.ResetTrigger(anim_doLoadPistol);

				float direction = isLookingRight ? 1 : -1;
				// Dividing by matrixTimeSpeed (0.5 while the power is on) cancels the halved time
				// scale. Together with the 0.5 matrixSpeedCoef above, the walk stays at its normal
				// speed in game time: 2 * 0.5 / 0.5 = 2.
				transform.Translate(Vector3.right * Time.deltaTime * thisMoveSpeed / matrixTimeSpeed * direction);
			}

			// Facing flips through the sign of localScale.x. Left wins when both directions are
			// held, and facing stays fixed while pushing.
			if (leftArrowPressed && !isPushingObject)
			{
				transform.localScale = new Vector3(-1f, 1f, 1f);
				isLookingRight = false;
			}
			else if (rightArrowPressed && !isPushingObject)
			{
				transform.localScale = new Vector3(1f, 1f, 1f);
				isLookingRight = true;
			}
		}
		else
		{
			onRunningStopped();

			// Sets stopPush on every idle frame while pushing. isPushingObject is cleared only by
			// pushingStopped.
			if (isPushingObject)
			{
				animator.SetTrigger(anim_stopPush);
			}
		}
			
		// Needs ground, no jump cooldown and a non-kinematic body. Clearing upArrowPressed means a
		// held button does not jump again.
		if (upArrowPressed && grounded && !delayForJump && !this.myRigidBody.isKinematic)
		{
			jumpPressedAndNotGroundedYet = true;
			StartCoroutine(delayForJumpCo());
			animator.SetBool(ANIM_JUMP, true);

			// In a climb-jump zone facing the path direction, no velocity is set; isClimbJump has
			// already chosen the path start for startClimb.
			if (clibmJump && isClimbJump())
			{
				animator.SetBool(ANIM_IN_AIR, true);
			}
			else
			{
				SoundManager.getInstance().PlayRandomSound(jumpSounds, 33);
				this.myRigidBody.velocity = new Vector2(myRigidBody.velocity.x, JUMP_POWER);	
			}

			upArrowPressed = false;
		}

		// attackPressed is not cleared, so a held button attacks again after each 0.5 s cooldown.
		if ((attackPressed || actionPressed) && !delayForAttack && grounded && !inClimbingAnimation)
		{
			bool alreadyDone = false;

			// Next to a mechanic trigger in the right position, the attack or action button works that
			// trigger instead of swinging, and no attack cooldown starts.
			if (isNearMechanicTrigger && actualMechanicTrigger != null && actualMechanicTrigger.playerInCorrectPosition()) {
				actualMechanicTrigger.onTriggerPressed ();
				alreadyDone = true;
			}

			if (!alreadyDone) {
				StartCoroutine (delayForAttackCo ());
				animator.SetBool (ANIM_ATTACK, true);
			}
		}

		// Fires only when loaded. Otherwise the press starts the loading animation, and another
		// press fires once AmmoLoaded has run.
		if (firePressed && !delayForAttack && grounded && !inClimbingAnimation && bulletsCount > 0)
		{
			if (pistolLoaded)
			{
				StartCoroutine(delayForAttackCo());
				animator.SetBool (ANIM_FIRE, true);

				firePressed = false;
			}
			else
			{
				animator.SetTrigger (anim_doLoadPistol);
				firePressed = false;
			}
		}

		// MoveTowards lands exactly on the target, so the equality check does match. After the
		// last point the index wraps to 0 and physics resumes.
		if (isKinematicMoving && currentPoint != null) {
			transform.position = Vector3.MoveTowards (transform.position, currentPoint.position, Time.deltaTime * moveSpeed);

			if (transform.position == currentPoint.position) {
				pointSelection++;

				if (pointSelection >= points.Length)
				{
					pointSelection = 0;
					isKinematicMoving = false;
					myRigidBody.isKinematic = false;
				}
			}

			currentPoint = points[pointSelection];
		}

		// Read by killPlayer to choose the running death animation and by getActualSpeed.
		this.actualSpeed = thisMoveSpeed;
    }

	/// <summary>
	/// Timed fallback started by the automatic climb. It also leaves kinematic mode through
	/// finishedClimb.
	/// </summary>
	void forceStopClimbing() {
		playerStackedCounter = 0;
		inClimbingAnimation = false;
		finishedClimb ();
	}

	public void AmmoStartLoading() {
		isLoadingPistol = true;
		reloadAnimator.SetBool(anim_reload, true);
	}

	/// <summary>
	/// Plays the sound only if no jump has cleared isLoadingPistol since AmmoStartLoading.
	/// </summary>
	public void PlayReloadingSound() {
		reloadAnimator.SetBool(anim_reload, false);
		if (isLoadingPistol) {
			SoundManager.getInstance ().PlaySound(SoundManager.getInstance().reloadingSound);
		}
	}

	public void PlayBodyFallSound() {
		SoundManager.getInstance ().PlaySound(SoundManager.getInstance().bodyFallSound);
	}

	void onRunningStopped()
	{
		startRunCounter = 0;
		animator.SetBool(ANIM_WALKING, false);
		animator.SetBool(ANIM_RUNNING, false);
	}

	public void setPlayerCanMove(bool canMove)
	{
		this.canMove = canMove;
	}

	public void updatePositionAfterClimbJumpAnim()
	{
		this.transform.position = this.climbJumpPosition.position;
	}

	// Animator triggers
	public void playerJumped()
	{
		isLoadingPistol = false;
		reloadAnimator.SetBool(anim_reload, false);

		animator.SetBool(ANIM_JUMP, false);
	}

	public void playerAttacked()
	{
		animator.SetBool(ANIM_ATTACK, false);
	}

	public void playerFired()
	{
		animator.SetBool(ANIM_FIRE, false);
	}

	/// <summary>
	/// Marks the pistol loaded, which opens the fire branch in Update; SpawnBullet unloads it after
	/// each shot.
	/// </summary>
	public void AmmoLoaded() {
		reloadAnimator.SetBool(anim_loaded, true);
		animator.SetBool ("isAmmoLoaded", true);
		pistolLoaded = true;
		updateControls ();

		isLoadingPistol = false;
	}

	/// <summary>
	/// Begins following the points chosen by isClimbJump; handlePlayerState treats the player as
	/// grounded until finishedClimb.
	/// </summary>
	public void startClimb()
	{
		isKinematicMoving = true;
		myRigidBody.isKinematic = true;
	}

	public void finishedClimb()
	{
		isKinematicMoving = false;
		myRigidBody.isKinematic = false;
	}

	public void enableInput()
	{
		this.inputDisabled = false;
	}

	public void setAnimFallToFalse()
	{
		animator.SetBool(ANIM_FALL, false);
	}

	public void playFootStepSoundForced()
	{
		SoundManager.getInstance().PlaySound(footstepFx);
	}

	/// <summary>
	/// Silent when airborne or when no direction is held.
	/// </summary>
	public void playFootStepSound()
	{
		if (grounded)
		{
			if (leftArrowPressed || rightArrowPressed)
			{
				SoundManager.getInstance().PlaySound(footstepFx);
			}
		}
	}

	/// <summary>
	/// Unparents the pushed object; pushingObject itself stays set until its trigger is left.
	/// </summary>
	public void pushingStopped()
	{
		this.isPushingObject = false;

		if (this.pushingObject != null) 
		{
			this.pushingObject.transform.parent = null;
		}
	}

	/// <summary>
	/// Saved at once, so the count survives even if the level is left before any activation.
	/// </summary>
	public void pickEnergy()
	{
		energyCollected++;
		PlayerPrefs.SetInt (UserDataManager.KEY_ENERGY_COLLECTED, energyCollected);
		energyGUIController.updateControls (isMatrixActivated (), getEnergyCollectedCount ());
	}

	/// <summary>
	/// Must run before the movement code in Update each frame, because jump, attack and fire all
	/// read grounded.
	/// </summary>
	private void handlePlayerState()
	{
		inFrontOfObstacle = Physics2D.OverlapCircle(new Vector2(obstacleCheck.position.x, obstacleCheck.position.y), groundCheckRadius, whatIsObstacle);
		inFrontOfPushable = Physics2D.OverlapCircle(new Vector2(pushableCheck.position.x, pushableCheck.position.y), groundCheckRadius, whatIsPushable);

		bool groundedBefore = grounded;

		Collider2D[] collidersDown1 = Physics2D.OverlapCircleAll(new Vector2(groundCheck.position.x, groundCheck.position.y), groundCheckRadius, whatIsGround);
		Collider2D[] collidersDown2 = Physics2D.OverlapCircleAll(new Vector2(groundCheck2.position.x, groundCheck2.position.y), groundCheckRadius, whatIsGround);
		Collider2D[] collidersDown3 = Physics2D.OverlapCircleAll(new Vector2(groundCheck3.position.x, groundCheck3.position.y), groundCheckRadius, whatIsGround);
		grounded = false;
			
		if (collidersDown1.Length > 0 || collidersDown2.Length > 0 || collidersDown3.Length > 0)
		{
			for (int i = 0; i < collidersDown1.Length; i++)
			{
				Collider2D c = collidersDown1[i];

				// A probe counts only non-trigger colliders, so trigger zones on the ground layer
				// never ground the player.
				if (!c.isTrigger)
				{
					grounded = true;
				}
			}

			if (!grounded) {
				for (int i = 0; i < collidersDown2.Length; i++)
				{
					Collider2D c = collidersDown2[i];

					if (!c.isTrigger)
					{
						grounded = true;
					}
				}
			}

			if (!grounded) {
				for (int i = 0; i < collidersDown3.Length; i++)
				{
					Collider2D c = collidersDown3[i];

					if (!c.isTrigger)
					{
						grounded = true;
					}
				}
			}
		}

		// Override when kinematic
		if (isKinematicMoving)
		{
			grounded = true;
		}

		animator.SetBool(ANIM_GROUNDED, grounded);
		animator.SetBool(ANIM_CLIMBJUMP, clibmJump);

		// Acts only on the frame the state changes. Landing clears the jump flag, picks the fall
		// animation and checks for a lethal fall.
		if (groundedBefore != grounded)
		{
			if (grounded)
			{
				jumpPressedAndNotGroundedYet = false;

				if (fallingTime > MIN_FALLING_TIME)
				{
					animator.SetBool(ANIM_FALL, true);
				}
				else
				{
					animator.SetBool(ANIM_FALL, false);
				}

				checkAndKillIfFellFromHeigh();
			}
			else
			{
				animator.SetBool(ANIM_IN_AIR, true);
			}
		}

		// Runs after the landing check, so that check still sees the full count before it resets
		// to 0.
		if (!grounded && myRigidBody.velocity.y < 0)
		{
			fallingTime ++;
		}
		else
		{
			fallingTime = 0;
		}
	}

	void checkAndKillIfFellFromHeigh () {
		// The power mode makes any fall survivable.
		if (!isMatrixActivated ()) {
			if (fallingTime > fallToKillLimit) {
				killPlayer ();
			}
		}
	}
		
	/// <summary>
	/// Tints the up, attack, fire and action buttons as pressed; the left and right setters do not
	/// tint.
	/// </summary>
	public void setUpArrowPressed(bool pressed)
	{
		this.upArrowPressed = pressed;
		this.button_UP.color = pressed ? activeControlsColor : unactiveControlsColor;
	}

	public void setLeftArrowPressed(bool pressed)
	{
		this.leftArrowPressed = pressed;
		this.leftArrowPressedTest = pressed;
	}

	public void setRightArrowPressed(bool pressed)
	{
		this.rightArrowPressed = pressed;
	}

	public void setAttackPressed(bool pressed)
	{
		this.attackPressed = pressed;
		this.button_ATTACK.color = pressed ? activeControlsColor : unactiveControlsColor;
	}

	public void setFirePressed(bool pressed)
	{
		this.firePressed = pressed;
		this.button_FIRE.color = pressed ? activeControlsColor : unactiveControlsColor;
	}

	public void setActionPressed(bool pressed)
	{
		this.actionPressed = pressed;
		this.button_ACTION.color = pressed ? activeControlsColor : unactiveControlsColor;
	}

	/// <summary>
	/// Only when the effects option read in Start is on.
	/// </summary>
	public void playFootStepParticles()
	{
		if (grounded && animateFootParticles)
		{
			Instantiate(footStepParticles, footStepsParticlePosition.position, footStepsParticlePosition.rotation);
		}
	}

	public void PlayPushingSound()
	{
		if (pushingObject != null)
		{
			PushingObjectSound pushingObjectSound = pushingObject.GetComponent<PushingObjectSound>();
			if (pushingObjectSound != null)
			{
				SoundManager.getInstance().PlaySound(pushingObjectSound.pushingSound);
			}
		}
	}

	public void playBloodParticles()
	{
		// Particles that carry BloodParticles follow the torso transform.
		ParticleSystem particle = Instantiate(bloodParticles, bloodParticlesPositionTorso.position, bloodParticlesPositionTorso.rotation);

		if (particle != null)
		{
			if (particle.GetComponent<BloodParticles>() != null)
			{
				particle.GetComponent<BloodParticles>().setParentObject(bloodParticlesPositionTorso);
			}
		}
	}

	/// <summary>
	/// In power mode it throws one glowing axe in the facing direction instead of using the melee
	/// collider. Otherwise the melee collider stays on until WeaponDeactivated.
	/// </summary>
	public void WeaponActivated()
	{
		if (this.matrixActivated)
		{
			if (!this.isAxeInAir)
			{
				flyingAxe = Instantiate(axeGlowPrefab, transform.position, transform.rotation);
				flyingAxe.GetComponent<FlyingAxe>().setDirection(isLookingRight);
				setAxeInAir(true);
			}
		}
		else
		{
			this.weapon.GetComponent<Collider2D>().enabled = true;
		}
	}

	/// <summary>
	/// Hides the held weapon, its sprite and its first child while an axe flies; the weapon needs
	/// at least one child.
	/// </summary>
	public void setAxeInAir(bool inAir)
	{
		this.isAxeInAir = inAir;

		this.weapon.SetActive(!this.isAxeInAir);
		this.weapon.GetComponent<SpriteRenderer>().enabled = !this.isAxeInAir;
		this.weapon.transform.GetChild(0).gameObject.SetActive(!this.isAxeInAir);
	}

	public void killPlayer()
	{
		killPlayer ("doDead1", false);
	}

	/// <summary>
	/// fallingTime resets even when already dead. The blood particles move opposite the facing, and
	/// any flying axe is told that the player died.
	/// </summary>
	public void killPlayer(string deadAnim, bool bullet)
	{
		fallingTime = 0;

		if (!isAlive)
		{
			return;
		}

		GameObject blood = Instantiate(bloodEffect, transform.position, transform.rotation);
		blood.GetComponent<BloodEffect>().setMoveParticlesRight(!this.isLookingRight, bullet);

		if (flyingAxe != null)
		{
			flyingAxe.GetComponent<FlyingAxe>().onPlayerDead();
		}

		// Above walking speed the running death animation replaces the requested one.
		if (actualSpeed > WALKING_SPEED)
		{
			animator.SetTrigger(anim_doDeadRun);
		}
		else
		{
			animator.SetTrigger(deadAnim);
		}

		this.isAlive = false;
		onRunningStopped();
		setMagicObjectsGlow(false);
		SoundManager.getInstance().PlayRandomSound(SoundManager.getInstance().hurtSounds);

		GamePlayEventsManager.FirePlayerKilledEvent();
	}

	public void WeaponDeactivated()
	{
		this.weapon.GetComponent<Collider2D>().enabled = false;
	}

	/// <summary>
	/// Each shot unloads the pistol, so the next fire press loads it first.
	/// </summary>
	public void SpawnBullet()
	{
		GameObject bullet = Instantiate(bulletPrefab, bulletSpawnPosition.position, bulletSpawnPosition.rotation);
		bullet.GetComponent<Bullet>().setHeading(this.isLookingRight);
		bulletsCount --;
		pistolLoaded = false;
		reloadAnimator.SetBool(anim_loaded, false);
		updateControls ();
		animator.SetBool ("isAmmoLoaded", false);
		if (bulletsCount < 1) {
			animator.SetBool ("hasAmmo", false);
		}
	}

	/// <summary>
	/// At the cap the count stays at 5, but the pickup sound and UI refresh still run.
	/// </summary>
	public void pickAmmo()
	{
		bulletsCount ++;

		if (bulletsCount > maxBulletsCount)
		{
			bulletsCount = maxBulletsCount;
		}

		SoundManager.getInstance().PlaySound(SoundManager.getInstance().pickupAmmoSound);
		updateControls ();
		animator.SetBool ("hasAmmo", true);
	}

	/// <summary>
	/// GetKeyDown and GetKeyUp act only on transitions, so keyboard handling does not overwrite
	/// flags set by the on-screen buttons on other frames. The result ignores fire and action, so
	/// those never reset the idle counter.
	/// </summary>
	bool handleControls()
	{
		if (Input.GetKeyDown(KeyCode.W))
		{
			this.setUpArrowPressed(true);
		}

		if (Input.GetKeyDown(KeyCode.A))
		{
			this.setLeftArrowPressed(true);
		}

		if (Input.GetKeyDown(KeyCode.D))
		{
			this.setRightArrowPressed(true);
		}

		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.setAttackPressed(true);
		}

		if (Input.GetKeyDown(KeyCode.LeftControl))
		{
			this.setFirePressed(true);
		}

		if (Input.GetKeyUp(KeyCode.W))
		{
			this.setUpArrowPressed(false);
		}

		if (Input.GetKeyUp(KeyCode.A))
		{
			this.setLeftArrowPressed(false);
		}

		if (Input.GetKeyUp(KeyCode.D))
		{
			this.setRightArrowPressed(false);
		}

		if (Input.GetKeyUp(KeyCode.Space))
		{
			this.setAttackPressed(false);
		}

		if (Input.GetKeyUp(KeyCode.LeftControl))
		{
			this.setFirePressed(false);
		}

		return (upArrowPressed || leftArrowPressed || rightArrowPressed || attackPressed);
	}

	public void setInAir()
	{
		animator.SetBool(ANIM_IN_AIR, false);
	}

	bool isClimbJump()
	{
		// Returns false without a path. points stays null until the first ClimbJump trigger is
		// entered, and the caller asks only once clibmJump is set.
		if (points.Length < 2)
		{
			return false;
		}

		Transform startPoint = points[0];
		Transform endPoint = points[1];

		if (startPoint != null && endPoint != null)
		{
			// The climb jump applies only when the player faces from startPoint toward endPoint.
			if ((startPoint.position.x < endPoint.position.x && isLookingRight) 
				|| (startPoint.position.x > endPoint.position.x && !isLookingRight))
			{
				currentPoint = startPoint;
				pointSelection = 0;

				return true;
			}
		}

		return false;
	}

	public bool isMatrixActivated()
	{
		return matrixActivated;
	}

	public int getEnergyCollectedCount()
	{
		return energyCollected;
	}

	void onMatrixActivated ()
	{
		setMatrixEffect (true);
	}

	void onMatrixDeactivated ()
	{
		setMatrixEffect (false);
	}

	/// <summary>
	/// Fire button alpha: 0.5411 when loaded and 0.2 when not. With 3 bullets, icons 1 to 3 get
	/// alpha 0.7 and icons 4 and 5 get 0.2; counts outside 0 to 5 leave the colors unchanged.
	/// </summary>
	void updateControls() {
		energyGUIController.updateControls (isMatrixActivated (), getEnergyCollectedCount ());

		Color visibleColor = new Color (1f, 1f, 1f, .5411f);
		Color unvisibleColor = new Color (1f, 1f, 1f, .2f);

		Color ammoVisible = new Color (1f, 1f, 1f, .7f);

		if (pistolLoaded) {
			button_FIRE.color = visibleColor;
		} else {
			button_FIRE.color = unvisibleColor;
		}

		if (bulletsCount > 0) {
			button_FIRE.enabled = true;
			AMMO_1.enabled = true;
			AMMO_2.enabled = true;
			AMMO_3.enabled = true;
			AMMO_4.enabled = true;
			AMMO_5.enabled = true;
			pistol.enabled = true;
		} else {
			button_FIRE.enabled = false;
			AMMO_1.enabled = false;
			AMMO_2.enabled = false;
			AMMO_3.enabled = false;
			AMMO_4.enabled = false;
			AMMO_5.enabled = false;

			// The pistol sprite hides 0.5 s after the last bullet is used.
			if (pistol.enabled) {
				// Hide pistol after delay
				Invoke ("HidePistol", 0.5f);
			}
		}

		switch (bulletsCount) {
		case 0:
				AMMO_1.color = unvisibleColor;
				AMMO_2.color = unvisibleColor;
				AMMO_3.color = unvisibleColor;
				AMMO_4.color = unvisibleColor;
				AMMO_5.color = unvisibleColor;
				break;
		case 1:
				AMMO_1.color = ammoVisible;
				AMMO_2.color = unvisibleColor;
				AMMO_3.color = unvisibleColor;
				AMMO_4.color = unvisibleColor;
				AMMO_5.color = unvisibleColor;
				break;
		case 2:
				AMMO_1.color = ammoVisible;
				AMMO_2.color = ammoVisible;
				AMMO_3.color = unvisibleColor;
				AMMO_4.color = unvisibleColor;
				AMMO_5.color = unvisibleColor;
				break;
		case 3:
				AMMO_1.color = ammoVisible;
				AMMO_2.color = ammoVisible;
				AMMO_3.color = ammoVisible;
				AMMO_4.color = unvisibleColor;
				AMMO_5.color = unvisibleColor;
				break;
		case 4:
				AMMO_1.color = ammoVisible;
				AMMO_2.color = ammoVisible;
				AMMO_3.color = ammoVisible;
				AMMO_4.color = ammoVisible;
				AMMO_5.color = unvisibleColor;
				break;
		case 5:
				AMMO_1.color = ammoVisible;
				AMMO_2.color = ammoVisible;
				AMMO_3.color = ammoVisible;
				AMMO_4.color = ammoVisible;
				AMMO_5.color = ammoVisible;
				break;
		}
	}

	private void HidePistol() {
		pistol.enabled = false;
	}
	
	/// <summary>
	/// Only when signed in to Google Play Games. It reports full progress for each skill condition
	/// met, on every activation, and plays a sound when a report succeeds.
	/// </summary>
	void handleGPGOnMatrix() {
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			string achievementId;

			if (GameDataManager.getInstance().skill_invisibility.getActualValue() > 0f) 
			{
				achievementId = "ACHIEVEMENT_ID_INVISIBILITY";
				Social.ReportProgress(achievementId, 100.0f, (bool success) => {
					if (success) {
						SoundManager.getInstance().PlayAchievementSound();
					}
				});
			}

			if (GameDataManager.getInstance().skill_immortality.getActualValue() > 0f) 
			{
				achievementId = "ACHIEVEMENT_ID_IMMORTALITY";
				Social.ReportProgress(achievementId, 100.0f, (bool success) => {
					if (success) {
						SoundManager.getInstance().PlayAchievementSound();
					}
				});
			}

			if (GameDataManager.getInstance().skill_axe_distance.getActualValue() == GameDataManager.getInstance().skill_axe_distance.value_max) 
			{
				achievementId = "ACHIEVEMENT_ID_AXE_DISTANCE";
				Social.ReportProgress(achievementId, 100.0f, (bool success) => {
					if (success) {
						SoundManager.getInstance().PlayAchievementSound();
					}
				});
			}

			if (GameDataManager.getInstance().skill_axe_speed.getActualValue() == GameDataManager.getInstance().skill_axe_speed.value_max) 
			{
				achievementId = "ACHIEVEMENT_ID_AXE_SPEED";
				Social.ReportProgress(achievementId, 100.0f, (bool success) => {
					if (success) {
						SoundManager.getInstance().PlayAchievementSound();
					}
				});
			}
		}
	}

	void setMatrixEffect(bool active)
	{
		// A second activation while active is ignored. Deactivation always runs in full.
		if (active && matrixActivated) {
			return;
		}

		if (active)
		{
			// Needs at least four energy and spends four, so 5 becomes 1. With three or fewer
			// nothing happens.
			if (energyCollected > 3)
			{
				handleGPGOnMatrix ();

				if (GameDataManager.getInstance().skill_invisibility.getActualValue() > 0f) 
				{
					invisible = true;
				}

				if (GameDataManager.getInstance().skill_immortality.getActualValue() > 0f) 
				{
					this.immortal = true;
				}

				SetValaskaTrail (true);
				matrixDeactivationSoundPlayed = false;

				matrixTimeTotal = GameDataManager.getInstance().skill_magic_duration.getActualValue();
				matrixTimeLeft = matrixTimeTotal;

				energyAnimator.SetTrigger(anim_doActivation);

				// For collision fall fix;
				this.matrixTimeSpeed = 0.5f;

				// Super jump
				this.matrixJumpCoef = 1f;

				energyCollected -= 4;
				PlayerPrefs.SetInt (UserDataManager.KEY_ENERGY_COLLECTED, energyCollected);

				// Set before updateControls so the GUI shows the active state.
				matrixActivated = true;
				updateControls();

				SoundManager.getInstance().PlaySound(this.matrixActivationSound);

				StartCoroutine(matrixActivation());
			}
		}
		else
		{
			this.invisible = false;
			this.immortal = false;

			this.matrixTimeSpeed = 1f;
			Time.timeScale = 1f;
			this.matrixJumpCoef = 1f;

			this.matrixActivated = false;
			this.setMagicObjectsGlow(false);
			this.updateControls();
			// Must follow matrixActivated = false, because SetValaskaTrail refuses to hide the
			// trail while the power is on.
			SetValaskaTrail (false);
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so in power mode (timeScale 0.5) the 0.5 s cooldown lasts
	/// about 1 real second.
	/// </summary>
	IEnumerator delayForJumpCo()
	{
		delayForJump = true;
		yield return new WaitForSeconds(0.5f);
		delayForJump = false;
	}

	IEnumerator delayForAttackCo()
	{
		delayForAttack = true;
		yield return new WaitForSeconds(0.5f);
		delayForAttack = false;
	}

	void updateRandomTimeForIdleFunAnim()
	{
		actualRandomIdleTimeToReach = UnityEngine.Random.Range(IDLE_MIN_TIME, IDLE_MAX_TIME);
	}

	void playRandomIdleFunAnimation()
	{
		// Integer Random.Range excludes 5, so the trigger is doFun1 to doFun4.
		string funAnim = "doFun" + UnityEngine.Random.Range(1, 5);
		animator.SetTrigger(funAnim);
		idleCounter = 0;
	}

	IEnumerator matrixActivation()
	{
		// The power starts with a near-freeze: timeScale 0.002 for 0.00175 scaled seconds, which
		// is about 0.875 real seconds. After that the scale rises to matrixTimeSpeed (0.5) and the
		// glow appears.
		Time.timeScale = 200f / 100000f;
		yield return new WaitForSeconds(175f / 100000f);
		Time.timeScale = this.matrixTimeSpeed;
		setMagicObjectsGlow(true);
	}

	IEnumerator matrixCountdown()
	{
		float matrixDuration = GameDataManager.getInstance().skill_magic_duration.getActualValue();
		yield return new WaitForSeconds(matrixDuration);
		GamePlayEventsManager.FireMatrixDeactivationEvent();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// A ClimbJump object must have children named pos1 and pos2. Each entry replaces points
		// with that object's path.
		if (other.transform.tag == "ClimbJump")
		{
			Transform pos1 = other.transform.Find("pos1");
			Transform pos2 = other.transform.Find("pos2");

			points = new Transform[2];
			points[0] = pos1;
			points[1] = pos2;

			clibmJump = true;
		}

		if (other.transform.tag == "Pushable")
		{
			pushingObject = other.gameObject;
		}

		// A MechanicTrigger object must carry both MechanicTrigger and UsableObjectHighlight
		// components.
		if (other.transform.tag == "MechanicTrigger") {
			SwitchAttackActionButtons (true);
			isNearMechanicTrigger = true;
			actualMechanicTrigger = other.GetComponent<MechanicTrigger> ();
			other.GetComponent<UsableObjectHighlight> ().setHighlight (true);
		}
	}

	void SwitchAttackActionButtons(bool useAction) {
		button_ACTION.gameObject.SetActive (useAction);
		button_ATTACK.gameObject.SetActive (!useAction);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		// Leaving keeps points; only the flag is cleared, so a jump outside the zone is normal.
		if (other.transform.tag == "ClimbJump")
		{
			clibmJump = false;
		}

		if (other.transform.tag == "Pushable")
		{
			pushingObject = null;
		}

		if (other.transform.tag == "MechanicTrigger") {
			other.GetComponent<UsableObjectHighlight> ().setHighlight (false);
			SwitchAttackActionButtons (false);
			isNearMechanicTrigger = false;
			actualMechanicTrigger = null;
		}
	}

	public float getActualSpeed()
	{
		return actualSpeed;
	}

	bool IPlayer.isLookingRight()
	{
		return isLookingRight;
	}

	public bool isImmortal()
	{
		return immortal;
	}

	/// <summary>
	/// Set by the onPlayerImmortal event; setMatrixEffect(false) clears it.
	/// </summary>
	public void setImmortal(bool immortal)
	{
		this.immortal = immortal;
	}

	public void PlayAxeAttackSound()
	{
		SoundManager.getInstance().PlaySound(axeAttackSound);
	}

	// Public methods

	// Level complete
	public void ResetControls()
	{
		this.upArrowPressed = false;
		this.leftArrowPressed = false;
		this.rightArrowPressed = false;
		this.attackPressed = false;
		this.firePressed = false;
		this.actionPressed = false;
	}

	public void onLevelCompleted() {
		levelComplted = true;
		canMove = false;
		inputDisabled = true;
		ResetControls();
	}

	/// <summary>
	/// Despite the name, true shows and false hides. The action button is not touched.
	/// </summary>
	public void HideControls(bool visible) {
		button_FIRE.enabled = visible;
		button_ATTACK.enabled = visible;
		button_RIGHT.enabled = visible;
		button_LEFT.enabled = visible;
		button_UP.enabled = visible;
		AMMO_1.enabled = visible;
		AMMO_2.enabled = visible;
		AMMO_3.enabled = visible;
		AMMO_4.enabled = visible;
		AMMO_5.enabled = visible;
	}

	public void hrasokAnimation()
	{
		// Disables only the up button image.
		this.button_UP.enabled = false;
	}

	// Player controls
	void goRight()
	{

	}

	/// <summary>
	/// A hide request while the power is on is ignored, so the trail can only be hidden after
	/// matrixActivated is cleared.
	/// </summary>
	public void SetValaskaTrail(bool trailActive)
	{
		if (!trailActive && matrixActivated) {
			return;
		}

		if (trailActive) {
			valaskaTrail.Show ();
		} else {
			valaskaTrail.Hide ();
		}
	}

	/// <summary>
	/// Clears the climb bool once the animation starts, so it plays only once.
	/// </summary>
	public void ClimbAnimationStarted() {
		animator.SetBool ("climb", false);
	}

	/// <summary>
	/// Ends the automatic climb and gives the body back to physics.
	/// </summary>
	public void ClimbAnimationDone() {
		inClimbingAnimation = false;
		myRigidBody.isKinematic = false;
	}
}
