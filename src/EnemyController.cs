/*
 * Drives one enemy soldier frame by frame. Update checks for obstacles, turns the soldier toward a
 * nearby player, and tests the player against an awareness zone and a smaller attack zone, then
 * sets Animator parameters and moves the transform from the results. Animation progress comes back
 * through public setters, called via EnemyEvents, which flip the isIn...Animation flags; the
 * movement methods act only while the matching flag is set, so motion follows the clip that is
 * playing rather than the one requested. Attacks start after a skill-based reaction delay held in
 * a coroutine, and each turn locks turning for half a second. A touch from a player weapon tag
 * records campaign kill stats and then calls doDead, which plays death effects and disables
 * physics.
 */
using GooglePlayGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Random = UnityEngine.Random;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Bounds, in Update frames, for the random wait before an idle animation; the int Random.Range
    /// excludes the maximum, so the wait is 250 to 999 frames.
    /// </summary>
    const int IDLE_MIN_TIME = 250;
    const int IDLE_MAX_TIME = 1000;
    /// <summary>
    /// Feeds reactionDelay in handleEnemySkill; higher levels attack sooner after the player enters
    /// the attack zone.
    /// </summary>
    [Range(1, 10)] public int skillLevel = 1;

    [Header("Custom Attributes")]
    public bool walkByDefault = true;
    public float runSpeed = 5.0f;
    public float walkSpeed = 1.0f;
    /// <summary>
    /// Overwritten in Start by handleEnemySkill, so the 0.5 here never takes effect.
    /// </summary>
    [Range(0.0f, 1.0f)] private float reactionDelay = 0.5f;

    /// <summary>
    /// When isHerbeld is set, Start clears hasPistol, so such a soldier never takes the pistol
    /// branch in Update.
    /// </summary>
    [Header("Standard Attributes")]
    public bool isHerbeld;
    public bool hasPistol;
    private bool isAlive = true;
    public bool isLookingRight = true;

    public GameObject bulletSpawnPoint;
    public GameObject bulletPrefab;

    public Transform obstacleChecker;
    public LayerMask whatIsObstacle;

    public Animator animator;
    public GameObject weapon;

    public GameObject pistol;
    public GameObject sabre;

    public ParticleSystem bloodParticles;

    /// <summary>
    /// Horizontal reach in world units in front of the soldier, and the vertical half-height of the
    /// band, both used by isPlayerInDangerZone.
    /// </summary>
    public float attackRangeX;
    public float attackRangeY;
    /// <summary>
    /// Reach used by isPlayerInAwareZone; the horizontal reach shrinks to 30% behind the soldier.
    /// </summary>
    public float awareRangeX;
    public float awareRangeY;

    public AudioClip hurtSound;

    public GameObject bloodEffect;

    public GameObject ammoPickablePrefab;

    // Is in Animation
    private bool isInAttackAnimation = false;
    /// <summary>
    /// These flags mirror what the Animator is actually playing; they change only through the
    /// public setters below, and the movement methods read them.
    /// </summary>
    private bool isInRunningAnimation = false;
    private bool isInWalkingAnimation = false;
    private bool isInFireingAnimation = false;
    private bool isInAttackWithPistolAnimation = false;

    /// <summary>
    /// Frame count that idleCounter must pass before an idle animation plays; picked in Start.
    /// </summary>
    private int actualRandomIdleTimeToReach;

    private IPlayer playerMovement;
    /// <summary>
    /// Every Collider2D on this object and its children, cached in Start so doDead can switch them
    /// all off.
    /// </summary>
    private List<Collider2D> colliders;

    private float obstacleCheckRadius = 0.01f;
    /// <summary>
    /// Counts Update frames since the last attack or idle animation; reset by setAttack,
    /// delayForAttackCo and playRandomIdleFunAnimation.
    /// </summary>
    private int idleCounter = 0;
    /// <summary>
    /// Side result of isPlayerInAwareZone, also read by Update and checkForObstacle; it keeps its
    /// last value when that method returns early because the player is dead or invisible.
    /// </summary>
    private bool isAwareOfPlayer = false;

    /// <summary>
    /// Written by checkForObstacle each frame; true while the small circle at obstacleChecker
    /// overlaps a collider on the whatIsObstacle layers.
    /// </summary>
    private bool inFrontOfObstacle = false;

    private void Start()
    {
        int randomint = UnityEngine.Random.Range(0, 2);


        if (isHerbeld)
        {
            hasPistol = false;
        }

        // Cached first, since doDead needs this list.
        colliders = new List<Collider2D>(GetComponentsInChildren<Collider2D>());
        // The player is looked up by object name, first one and then the other; if neither exists,
        // player is null and the GetComponent call below throws.
        GameObject player = GameObject.Find("Janosik");
        if (player == null)
        {
            player = GameObject.Find("HorsePlayer");
        }
        playerMovement = (IPlayer)player.GetComponent(typeof(IPlayer));

        // Both hit colliders start disabled; they come on only through ActivatePistolAttack and
        // WeaponActivated.
        pistol.GetComponent<Collider2D>().enabled = false;
        WeaponDeactivated();
        updateRandomTimeForIdleFunAnim();

        // Only one look applies: the isHerbeld animator bool, or for a pistol soldier a hidden
        // weapon sprite, or for the rest hidden sabre and pistol sprites.
        if (isHerbeld)
        {
            animator.SetBool("isHerbeld", true);
        }
        else if (hasPistol)
        {
            weapon.GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            sabre.GetComponent<SpriteRenderer>().enabled = false;
            pistol.GetComponent<SpriteRenderer>().enabled = false;
        }

        animator.SetBool("hasPistol", hasPistol);

        // Replaces the reactionDelay default with a value from skillLevel.
        handleEnemySkill();

    }

    /// <summary>
    /// Maps the stored level index to a skill value: infinite runner mode always gives 1, an index
    /// above 10 gives 10, 6 to 10 gives 5, and anything lower gives 1; for example, index 7 gives
    /// 5.
    /// </summary>
    private int getEnemySkillAccordingLevelId()
    {
        int result = 1;
        int actualLevel = PlayerPrefs.GetInt(UserDataManager.KEY_SELECTED_LEVEL_INDEX);

        if (GameManager.getInstance().getGameState() == Enums.GameState.INFINITE_RUNNER)
        {
            result = 1;
        }
        else if (actualLevel > 10)
        {
            result = 10;
        }
        else if (actualLevel > 5)
        {
            result = 5;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Example: skill 5 gives -0.555 + 1.111 = 0.556 seconds, and skill 10 gives about 0.001.
    /// </summary>
    private void handleEnemySkill()
    {
        // mapping reaction delay, 1.0f at skill 1 down to almost 0 at skill 10
        reactionDelay = (-0.111f * skillLevel) + 1.111f;
    }

    void Update()
    {
        // A dead soldier does nothing more; doDead sets this flag.
        if (!isAlive)
            return;

        // When the player dies, the attack and movement parameters are cleared so the soldier
        // stops in place.
        if (!playerMovement.isAlive() || !isAlive)
        {
            setAttack(false);
            animator.SetBool("isRunning", false);
            animator.SetBool("isWalking", false);
            setIsRunning(false);
            return;
        }

        // Obstacle and heading are updated first because the zone checks and movement below depend
        // on inFrontOfObstacle and the facing.
        checkForObstacle();
        updateEnemyHeading();

        if (hasPistol)
        {
            // A pistol soldier never runs at the player; it attacks in melee range and otherwise
            // fires whenever the player is in the aware zone and no fire clip is already running.
            bool isDanger = isPlayerInDangerZone();
            setAttack(isDanger);

            if (isPlayerInAwareZone() && !isInFireingAnimation && playerMovement.isAlive())
            {
                animator.SetBool("isFire", true);
            }
            else
            {
                animator.SetBool("isFire", false);
            }
        }
        else
        {
            bool isDanger = isPlayerInDangerZone();
            setAttack(isDanger);

            // A melee soldier runs at the player only when it is aware of the player, not yet in
            // attack range and not blocked.
            if (isPlayerInAwareZone() && !isDanger && !inFrontOfObstacle)
            {
                animator.SetBool("isRunning", true);
                goCloserWhileRunning();
            }
            else
            {
                animator.SetBool("isRunning", false);
            }

            // Counts frames, and any frame in attack range resets the count, so idle animations
            // play only after a quiet stretch.
            idleCounter++;

            if (isDanger)
            {
                idleCounter = 0;
                animator.SetBool("isWalking", false);
                // While the attack clip runs, the soldier keeps stepping forward at half run
                // speed.
                inAttackAnimation();
            }
        }

        // Pistol soldiers never count idleCounter up, so only the others play idle animations.
        if (idleCounter > actualRandomIdleTimeToReach)
        {
            playRandomIdleFunAnimation();
        }

        // Walking is the fallback; it is requested only when no run or attack clip is playing and
        // the player has not been noticed.
        if (walkByDefault && !isInRunningAnimation && !isInAttackAnimation && !isAwareOfPlayer)
        {
            animator.SetBool("isWalking", true);
        }

        // Moves only if the walk clip is actually playing, which the isWalking parameter alone
        // does not guarantee.
        goCloserWhileWalking();
    }

    public void setIsInAttackAnimation(bool isAttacking)
    {
        isInAttackAnimation = isAttacking;
    }

    public void setIsRunning(bool isRunning)
    {
        isInRunningAnimation = isRunning;
    }

    public void setIsWalking(bool isWalking)
    {
        isInWalkingAnimation = isWalking;
    }

    public void setIsFireing(bool isFireing)
    {
        isInFireingAnimation = isFireing;
    }

    public void setIsAttackingWithPistol(bool isAttacking)
    {
        isInAttackWithPistolAnimation = isAttacking;
    }

    /// <summary>
    /// Switches the pistol's collider so the pistol hits only while it is enabled.
    /// </summary>
    public void ActivatePistolAttack(bool activated)
    {
        if (activated)
        {
            pistol.GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            pistol.GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// The bullet gets the soldier's facing so it travels the same way.
    /// </summary>
    public void SpawnBullet()
    {
        GameObject bullet = Instantiate(bulletPrefab, bulletSpawnPoint.transform.position, bulletSpawnPoint.transform.rotation);
        bullet.GetComponent<Bullet>().setHeading(isLookingRight);
    }

    /// <summary>
    /// Moves only while a melee or pistol attack clip reports that it is playing.
    /// </summary>
    private void inAttackAnimation()
    {
        if (isInAttackAnimation || isInAttackWithPistolAnimation)
        {
            goCloserDuringAttack();
        }
    }

    /// <summary>
    /// Turn lock: true for 0.5 seconds after each turn made by doFlip or updateEnemyHeading, and it
    /// blocks both.
    /// </summary>
    bool waitForFlip = false;
    /// <summary>
    /// Turns the soldier by mirroring localScale.x, keeps isLookingRight in step and starts the
    /// lock; it does nothing while the lock is held.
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
        // OverlapCircle returns the first collider it hits or null, and the cast turns that into
        // true or false.
        inFrontOfObstacle = (bool)Physics2D.OverlapCircle(new Vector2(obstacleChecker.position.x, obstacleChecker.position.y), obstacleCheckRadius, whatIsObstacle);
        // Only a walking soldier reacts: if it has noticed the player it stops walking, otherwise
        // it turns back.
        if (inFrontOfObstacle && isInWalkingAnimation)
        {
            if (isAwareOfPlayer)
            {
                animator.SetBool("isWalking", false);
            }
            else
            {
                doFlip();
            }
        }
    }

    /// <summary>
    /// Translate moves along the local axis, which a negative localScale does not mirror, so this
    /// sign sets the direction of every move.
    /// </summary>
    private float getDirFix()
    {
        return isLookingRight ? 1 : -1;
    }

    private void goCloserWhileWalking()
    {
        if (isInWalkingAnimation)
        {
            this.transform.Translate(Vector2.right * Time.deltaTime * walkSpeed * getDirFix());
        }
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
        // Half of runSpeed, so with runSpeed 5 the soldier advances 2.5 units per second during an
        // attack.
        this.transform.Translate(Vector2.right * Time.deltaTime * (runSpeed / 2) * getDirFix());
    }

    /// <summary>
    /// While the player is in the aware zone, faces the player whenever the lock is free; each
    /// turn, even to the same side, restarts the 0.5-second lock, so facing is rechecked at most
    /// twice a second.
    /// </summary>
    private void updateEnemyHeading()
    {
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
    /// Returns true when the player is within awareRangeY vertically and within the horizontal
    /// reach on either side, and stores the answer in isAwareOfPlayer.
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

        // Behind the soldier the reach is cut to 30%: with awareRangeX 10, a player 2 units behind
        // is noticed, but one 5 units behind is not.
        float awareZoneFix = isPlayerBehind ? 0.3f : 1.0f;


        // Two mirrored checks, one for a player to the right and one for the left, both with
        // strict bounds, so a player at exactly the same x matches neither.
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
    /// The attack zone covers only the side the soldier faces, read from the sign of localScale.x:
    /// facing right at x 10 with attackRangeX 1.5, a player at x 11 counts and one at x 9 does not.
    /// </summary>
    private bool isPlayerInDangerZone()
    {
        if (playerMovement.isInvisible() || !playerMovement.isAlive())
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

    /// <summary>
    /// Fires an idle trigger built from "doFun" and a number, then restarts the frame count.
    /// </summary>
    private void playRandomIdleFunAnimation()
    {
        string trigger = "doFun" + UnityEngine.Random.Range(1, 1);
        animator.SetTrigger(trigger);
        idleCounter = 0;
    }

    public void WeaponActivated()
    {
        weapon.GetComponent<Collider2D>().enabled = true;
    }

    public void WeaponDeactivated()
    {
        weapon.GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Called every frame while in danger, so a new delayed coroutine starts each frame; isAttack
    /// goes true reactionDelay after the first one. Leaving danger stops the pending ones.
    /// </summary>
    void setAttack(bool attack)
    {
        if (attack)
        {
            // Staying in attack range also holds off idle animations.
            idleCounter = 0;
            StartCoroutine("delayForAttackCo");
        }
        else
        {
            StopCoroutine("delayForAttackCo");
            animator.SetBool("isAttack", false);
        }
    }

    /// <summary>
    /// The bullet flag goes only to the blood effect; the rest ends attacks, picks a death clip,
    /// turns off physics and spawns drops.
    /// </summary>
    public void doDead(bool bullet)
    {
        var bloodEffectItem = Instantiate(bloodEffect, transform.position, transform.rotation);
        // Blood moves opposite to the facing.
        bloodEffectItem.GetComponent<BloodEffect>().setMoveParticlesRight(!isLookingRight, bullet);

        WeaponDeactivated();

        ActivatePistolAttack(false);

        // A running soldier always uses the run death clip; otherwise the clip depends on whether
        // the player is behind.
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
        // Set after the death animation is chosen; from here on Update, triggers and pending attacks
        // ignore this soldier.
        StopCoroutine("delayForAttackCo");
        isAlive = false;

        // Outside survival mode every collider cached in Start is disabled and the child
        // Rigidbody2D is made kinematic so the body stays put; in survival only the BoxCollider2D
        // and PolygonCollider2D components on this object are disabled, and the Rigidbody2D is
        // left unchanged.
        if (GameManager.getInstance().getGameState() != Enums.GameState.SURVIVAL)
        {
            for (int i = 0; i < colliders.Count; i++)
            {
                colliders[i].enabled = false;
            }
            GetComponentInChildren<Rigidbody2D>().isKinematic = true;
        }
        else // Survival Mode:
        {
            BoxCollider2D[] boxColliders = GetComponents<BoxCollider2D>();
            foreach (var collider in boxColliders)
            {
                collider.enabled = false;
            }
            PolygonCollider2D[] polyColliders = GetComponents<PolygonCollider2D>();
            foreach (var collider in polyColliders)
            {
                collider.enabled = false;
            }
        }
        
        // Requires a SpawnObjects component on this object.
        GetComponent<SpawnObjects>().spawnObjects();

        // Only pistol soldiers drop ammo, and only when a prefab is assigned.
        if(hasPistol && ammoPickablePrefab != null)
        {
            Instantiate(ammoPickablePrefab, transform.position, transform.rotation);
        }
    }

    public void PlayBodyFallSound()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().bodyFallSound);
    }

    private void updateRandomTimeForIdleFunAnim()
    {
        // Called only from Start, so each soldier keeps one idle wait for its life.
        actualRandomIdleTimeToReach = UnityEngine.Random.Range(IDLE_MIN_TIME, IDLE_MAX_TIME);
    }

    /// <summary>
    /// Waits the reaction delay before setting isAttack; setAttack(false) stops it first if the
    /// player leaves range.
    /// </summary>
    IEnumerator delayForAttackCo()
    {
        yield return new WaitForSeconds(reactionDelay);
        animator.SetBool("isAttack", true);
        idleCounter = 0;
    }

    IEnumerator waitFunAndFlipCo()
    {
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Holds the turn lock for half a second; both doFlip and updateEnemyHeading check it.
    /// </summary>
    IEnumerator delayForFlipCo()
    {
        waitForFlip = true;
        yield return new WaitForSeconds(0.5f);
        waitForFlip = false;
    }

    public void PlayAttackSound()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().attackSound);
    }

    /// <summary>
    /// Only a living soldier reacts, and only while the player lives; stats are recorded before
    /// doDead runs.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!isAlive) return;

        if (playerMovement != null && playerMovement.isAlive())
        {
            // A touch from the player's weapon, flying weapon or horse kills at once; doDead
            // always gets false here.
            if (other.transform.tag == "PlayerWeapon" || other.transform.tag == "PlayerFlyingWeapon" || other.transform.tag == "HorsePlayer")
            {
                GamePlayEventsManager.FireEnemyKilledEvent();
                handleAndSaveStats(other.transform.tag);
                doDead(false);
            }
        }
    }

    /// <summary>
    /// Records kills only in campaign mode; other modes change nothing here.
    /// </summary>
    private void handleAndSaveStats(string weaponTag)
    {
        if (GameManager.getInstance().getGameState() == Enums.GameState.CAMPAIGN)
        {
            // zabite normal
            if (weaponTag == "PlayerWeapon")
            {
                string achievementID = "";
                // newVal is the count including this kill, because the stored count is raised only
                // at the end; for example, a stored 9 gives 10 and reports the 10-kill
                // achievement.
                int newVal = 1 + PlayerPrefs.GetInt(UserDataManager.ENEMIES_KILLED_NORMAL);
                // Achievements are reported only when signed in to Play Games, but the count below
                // rises either way.
                bool isLoggedIn = PlayGamesPlatform.Instance.IsAuthenticated();

                if (isLoggedIn)
                {
                    // Only the exact counts 1, 10, 25, 50 and 100 report anything; each sets its
                    // achievement to 100 percent and plays a sound if the report succeeds.
                    switch (newVal)
                    {
                        case 1:
                            achievementID = "<ACHIEVEMENT_ID_KILL_ONE_ENEMY>";
                            Social.ReportProgress(achievementID, 100d, (bool success) =>
                            {
                                if (success)
                                {
                                    SoundManager.getInstance().PlayAchievementSound();
                                }
                            });
                                break;
                        case 10:
                                achievementID = "<ACHIEVEMENT_ID_KILL_10_ENEMIES>";
                                Social.ReportProgress(achievementID, 100d, (bool success) =>
                                {
                                    if (success)
                                    {
                                        SoundManager.getInstance().PlayAchievementSound();
                                    }
                                });
                            break;
                        case 25:
                                achievementID = "<ACHIEVEMENT_ID_KILL_25_ENEMIES>";
                                Social.ReportProgress(achievementID, 100d, (bool success) =>
                                {
                                    if (success)
                                    {
                                        SoundManager.getInstance().PlayAchievementSound();
                                    }
                                });
                            break;
                        case 50:
                            achievementID = "<ACHIEVEMENT_ID_KILL_50_ENEMIES>";
                            Social.ReportProgress(achievementID, 100d, (bool success) =>
                            {
                                if (success)
                                {
                                    SoundManager.getInstance().PlayAchievementSound();
                                }
                            });
                            break;
                        case 100:
                            achievementID = "<ACHIEVEMENT_ID_KILL_100_ENEMIES>";
                            Social.ReportProgress(achievementID, 100d, (bool success) =>
                            {
                                if (success)
                                {
                                    SoundManager.getInstance().PlayAchievementSound();
                                }
                            });
                            break;

                    }
                }
                UserDataManager.getInstance().incrementEnemiesKilledNormal();
            }
            // The flying-weapon achievement is tried only while its stored count is 0, on the
            // first such kill.
            if (weaponTag == "PlayerFlyingWeapon" && PlayerPrefs.GetInt(UserDataManager.ENEMIES_KILLED_WITH_FLYING_AXE) == 0)
            {
                if (PlayGamesPlatform.Instance.IsAuthenticated())
                {
                    Social.ReportProgress("<ACHIEVEMENT_ID_KILL_ONE_ENEMY_WITH_FLYING_AXE>", 100d, (bool success) =>
                    {
                        
                    });
                    // This sound plays right after the report is sent, without waiting for its
                    // result.
                    SoundManager.getInstance().PlayAchievementSound();
                }
                // Raised whether or not the player is signed in.
                UserDataManager.getInstance().incrementEnemiesKilledFlyingAxe();
            }
        }

    }
}
