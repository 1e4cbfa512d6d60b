/*
 * Drives a simpler melee enemy. Each frame it checks for obstacles, turns toward a player in its
 * awareness zone, and starts a delayed attack when the player is in front within attack range;
 * otherwise it runs at the player when nothing blocks it. Movement happens only while
 * isInRunningAnimation is set, and that flag changes only through setIsRunning. Attacks wait out a
 * skill-based reaction delay in a coroutine, and each turn locks turning for half a second. A
 * touch from a player weapon or the horse calls doDead, which plays death effects, disables all
 * colliders, freezes the body and spawns objects, with no per-mode handling and no kill
 * statistics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyController2 : MonoBehaviour
{
    const int IDLE_MIN_TIME = 250;
    const int IDLE_MAX_TIME = 1000;

    /// <summary>
    /// Feeds reactionDelay in handleEnemySkill; a higher level attacks sooner.
    /// </summary>
    [Range(1, 10)] public int skillLevel = 1;

    [Header("Custom Attributes")]
    public bool walkByDefault = true;
    public float runSpeed = 5.0f;
    public float walkSpeed = 1.0f;
    /// <summary>
    /// Replaced in Start by handleEnemySkill, so the 0.5 here has no effect.
    /// </summary>
    [Range(0.0f, 1.0f)] private float reactionDelay = 0.5f;

    [Header("Standard Attributes")]
    private bool isAlive = true;
    public bool isLookingRight = true;

    public Transform obstacleChecker;
    public LayerMask whatIsObstacle;

    public Animator animator;
    public GameObject weapon;

    public ParticleSystem bloodParticles;

    /// <summary>
    /// Front reach and vertical band for isPlayerInDangerZone; the aware ranges below serve
    /// isPlayerInAwareZone.
    /// </summary>
    public float attackRangeX;
    public float attackRangeY;
    public float awareRangeX;
    public float awareRangeY;

    public AudioClip hurtSound;

    public GameObject bloodEffect;

    // Is in Animation
    private bool isInAttackAnimation = false;
    private bool isInRunningAnimation = false;
    private bool isInWalkingAnimation = false;
    private bool isInFireingAnimation = false;

    private int actualRandomIdleTimeToReach;

    /// <summary>
    /// Found in Start by object name; every per-frame check reads it.
    /// </summary>
    private IPlayer playerMovement;
    /// <summary>
    /// Cached so doDead can disable every collider on this object and its children.
    /// </summary>
    private List<Collider2D> colliders;

    private float obstacleCheckRadius = 0.01f;
    private int idleCounter = 0;
    private bool isAwareOfPlayer = false;

    private bool inFrontOfObstacle = false;

    private void Start()
    {
        colliders = new List<Collider2D>(GetComponentsInChildren<Collider2D>());
        // Looks for one player object by name and then the other; with neither present, player is
        // null and the GetComponent call throws.
        GameObject player = GameObject.Find("Janosik");
        if (player == null)
        {
            player = GameObject.Find("HorsePlayer");
        }
        playerMovement = (IPlayer)player.GetComponent(typeof(IPlayer));

        handleEnemySkill();
    }

    /// <summary>
    /// Skill 1 gives 1.0 seconds, skill 3 gives 0.778 and skill 10 gives about 0.001.
    /// </summary>
    private void handleEnemySkill()
    {
        // mapping reaction delay, 1.0f at skill 1 down to almost 0 at skill 10
        reactionDelay = (-0.111f * skillLevel) + 1.111f;
    }

    void Update()
    {
        if (!isAlive)
            return;

        // A player death clears attack and running; this early return also keeps
        // isPlayerInDangerZone, which does not check whether the player is alive, from running for
        // a dead player.
        if (!playerMovement.isAlive() || !isAlive)
        {
            setAttack(false);
            animator.SetBool("isRunning", false);
            setIsRunning(false);
            return;
        }

        checkForObstacle();
        // Heading is updated first so the attack check below uses the new facing.
        updateEnemyHeading();

        bool isDanger = isPlayerInDangerZone();
        setAttack(isDanger);

        // Running is requested only when the player is noticed, out of attack range, and nothing
        // is ahead.
        if (isPlayerInAwareZone() && !isDanger && !inFrontOfObstacle)
        {
            animator.SetBool("isRunning", true);
            goCloserWhileRunning();
        }
        else
        {
            animator.SetBool("isRunning", false);
        }
    }

    public void setIsRunning(bool isRunning)
    {
        isInRunningAnimation = isRunning;
    }

    bool waitForFlip = false;
    /// <summary>
    /// Mirrors the sprite through localScale.x and starts the half-second lock; the call is ignored
    /// while the lock is held.
    /// </summary>
    private void doFlip()
    {
        if (!waitForFlip)
        {
            if (isLookingRight)
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
                isLookingRight = false;
            }
            else
            {
                this.transform.localScale = new Vector3(1, 1, 1);
                isLookingRight = true;
            }
            StartCoroutine("delayForFlipCo");
        }
    }

    void checkForObstacle()
    {
        // OverlapCircle gives the collider it hit or null; the cast reads that as true or false.
        inFrontOfObstacle = (bool)Physics2D.OverlapCircle(new Vector2(obstacleChecker.position.x, obstacleChecker.position.y), obstacleCheckRadius, whatIsObstacle);
        if (inFrontOfObstacle && isInWalkingAnimation)
        {
            if (isAwareOfPlayer)
            {
                animator.SetBool("isRunning", false);
            }
            else
            {
                doFlip();
            }
        }
    }

    /// <summary>
    /// Translate moves along the local axis, which the scale flip does not mirror, so this sign
    /// supplies the facing.
    /// </summary>
    private float getDirFix()
    {
        return isLookingRight ? 1 : -1;
    }

    private void goCloserWhileRunning()
    {
        if (isInRunningAnimation)
        {
            this.transform.Translate(Vector2.right * Time.deltaTime * runSpeed * getDirFix());
        }
    }

    private void goCloserDuringAttack()
    {
        // Half speed: runSpeed 5 gives 2.5 units per second.
        this.transform.Translate(Vector2.right * Time.deltaTime * (runSpeed / 2) * getDirFix());
    }

    private void updateEnemyHeading()
    {
        // Each turn restarts the 0.5-second lock, so heading is rechecked at most twice a second.
        if (isPlayerInAwareZone() && !waitForFlip)
        {
            if (this.transform.position.x > playerMovement.getTransform().position.x)
            {
                this.transform.localScale = new Vector3(-1, 1, 1);
                isLookingRight = false;
            }
            else
            {
                this.transform.localScale = new Vector3(1, 1, 1);
                isLookingRight = true;
            }
            StartCoroutine("delayForFlipCo");
        }
    }

    /// <summary>
    /// Stores its answer in isAwareOfPlayer; a player behind the soldier is noticed only within 30%
    /// of awareRangeX, for example 3 units when the range is 10.
    /// </summary>
    private bool isPlayerInAwareZone()
    {
        if (!playerMovement.isAlive())
            return false;

        if (playerMovement.isInvisible())
            return false;

        isAwareOfPlayer = false;

        bool isPlayerBehind = false;

        if (this.transform.position.x > playerMovement.getTransform().position.x && isLookingRight)
        {
            isPlayerBehind = true;
        }
        if (this.transform.position.x < playerMovement.getTransform().position.x && !isLookingRight)
        {
            isPlayerBehind = true;
        }

        float awareZoneFix = isPlayerBehind ? 0.3f : 1.0f;


        // Strict bounds on both sides, so a player at the same x is never noticed.
        if (Mathf.Abs(playerMovement.getTransform().position.y - this.transform.position.y) < awareRangeY)
        {
            if (playerMovement.getTransform().position.x > this.transform.position.x)
            {
                if (playerMovement.getTransform().position.x < (this.transform.position.x + awareRangeX * awareZoneFix))
                {
                    isAwareOfPlayer = true;
                }
            }
        }

        if (Mathf.Abs(playerMovement.getTransform().position.y - this.transform.position.y) < awareRangeY)
        {
            if (playerMovement.getTransform().position.x < this.transform.position.x)
            {
                if (playerMovement.getTransform().position.x > (this.transform.position.x - awareRangeX * awareZoneFix))
                {
                    isAwareOfPlayer = true;
                }
            }
        }

        return isAwareOfPlayer;
    }

    /// <summary>
    /// Covers only the side the soldier faces, taken from the sign of localScale.x.
    /// </summary>
    private bool isPlayerInDangerZone()
    {
        if (playerMovement.isInvisible())
            return false;
        bool result = false;
        if (this.transform.localScale.x > 0)
        {
            if (Mathf.Abs(playerMovement.getTransform().position.y - this.transform.position.y) < attackRangeY)
            {
                if (playerMovement.getTransform().position.x > this.transform.position.x)
                {
                    if (playerMovement.getTransform().position.x < (this.transform.position.x + attackRangeX))
                    {
                        result = true;
                    }
                }
            }
        }

        if (this.transform.localScale.x < 0)
        {
            if (Mathf.Abs(playerMovement.getTransform().position.y - this.transform.position.y) < attackRangeY)
            {
                if (playerMovement.getTransform().position.x < this.transform.position.x)
                {
                    if (playerMovement.getTransform().position.x > (this.transform.position.x - attackRangeX))
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    private void playRandomIdleFunAnimation()
    {
        // Builds the trigger name from "doFun" and a number and resets idleCounter.
        string trigger = "doFun" + UnityEngine.Random.Range(1, 1);
        animator.SetTrigger(trigger);
        idleCounter = 0;
    }

    public void WeaponDeactivated()
    {
        weapon.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Repeated calls each start another delayed coroutine, so isAttack turns true reactionDelay
    /// after the first call; a call without attack stops the pending ones.
    /// </summary>
    void setAttack(bool attack)
    {
        if (attack)
        {
            idleCounter = 0;
            StartCoroutine("delayForAttackCo");
        }
        else
        {
            StopCoroutine("delayForAttackCo");
            animator.SetBool("isAttack", false);
        }
    }

    public void doDead(bool bullet)
    {
        // Blood moves opposite to the facing.
        var bloodEffectItem = Instantiate(bloodEffect, transform.position, transform.rotation);
        bloodEffectItem.GetComponent<BloodEffect>().setMoveParticlesRight(!isLookingRight, bullet);

        WeaponDeactivated();

        // The run death clip plays if the soldier is running; otherwise the back or front clip is
        // chosen by where the player stands.
        if (isInRunningAnimation)
        {
            animator.SetTrigger("doDeadRunBack");
        }
        else
        {
            bool isLookingFromBack = false;

            if (this.transform.position.x > playerMovement.getTransform().position.x && isLookingRight)
            {
                isLookingFromBack = true;
            }
            if (this.transform.position.x < playerMovement.getTransform().position.x && !isLookingRight)
            {
                isLookingFromBack = true;
            }

            if (isLookingFromBack)
            {
                animator.SetTrigger("doDeadFromBack");
            }
            else
            {
                animator.SetTrigger("doDead");
            }
        }

        SoundManager.getInstance().PlayRandomSound(SoundManager.getInstance().hurtSounds, 35);
        // From here Update, triggers and pending attacks ignore this soldier.
        StopCoroutine("delayForAttackCo");
        isAlive = false;

        // Always disables every cached collider and makes the body kinematic, whatever the game
        // mode.
        for (int i = 0; i < colliders.Count; i++)
        {
            colliders[i].enabled = false;
        }
        GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        // Needs a SpawnObjects component on this object.
        GetComponent<SpawnObjects>().spawnObjects();
    }

    public void PlayBodyFallSound()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().bodyFallSound);
    }

    IEnumerator delayForAttackCo()
    {
        // Waits the reaction delay before setting isAttack; setAttack(false) cancels it before
        // then.
        yield return new WaitForSeconds(reactionDelay);
        animator.SetBool("isAttack", true);
        idleCounter = 0;
    }

    IEnumerator waitFunAndFlipCo()
    {
        yield return new WaitForSeconds(1.0f);
    }

    IEnumerator delayForFlipCo()
    {
        // Turn lock for half a second, checked by doFlip and updateEnemyHeading.
        waitForFlip = true;
        yield return new WaitForSeconds(0.5f);
        waitForFlip = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isAlive) return;

        if (playerMovement != null && playerMovement.isAlive())
        {
            // Kills on the first touch from these tags; no kill event or stats are recorded here.
            if (other.transform.tag == "PlayerWeapon" || other.transform.tag == "PlayerFlyingWeapon" || other.transform.tag == "HorsePlayer")
            {
                doDead(false);
            }
        }
    }
}
