/*
 * Receives animation events from an Animator on the same object and forwards each one to the
 * player's PlayerMovement, so movement, combat, sound and climb logic runs at chosen frames of the
 * clips. The PlayerMovement reference is looked up once by the "Player" tag, and every forwarding
 * method depends on it having been found. Several handlers have empty bodies and only give the
 * event a receiver.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour
{
    /// <summary>
    /// If no object is tagged "Player", FindGameObjectWithTag returns null and the GetComponent
    /// call throws, so this stays null for every later event.
    /// </summary>
    PlayerMovement playerMovement;
    // Start is called before the first frame update
    void Awake()
    {
        // Awake runs before Start, so the reference is ready before any animation event from the
        // first frames.
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    public void setPlayerCanMove()
    {
        playerMovement.setPlayerCanMove(true);
    }

    public void setPlayerCanNotMove()
    {
        playerMovement.setPlayerCanMove(false);
    }

    public void updatePositionAfterClibmJump()
    {
    }

    public void playerJumped()
    {
        playerMovement.playerJumped();
    }

    public void playerAttacked()
    {
        playerMovement.playerAttacked();
    }

    public void playerFired()
    {
        playerMovement.playerFired();
    }

    public void startClimb()
    {
        playerMovement.startClimb();
    }

    public void finishedClimb()
    {
        playerMovement.finishedClimb();
    }

    public void setInAir()
    {
        playerMovement.setInAir();
    }

    public void playFootStepParticles()
    {
        playerMovement.playFootStepParticles();
    }

    public void EnableInput()
    {
        playerMovement.enableInput();
    }

    public void setAnimFallToFalse()
    {
        playerMovement.setAnimFallToFalse();
    }

    public void playFootStepSound()
    {
        playerMovement.playFootStepSound();
    }

    public void playFootStepSoundForced()
    {
        playerMovement.playFootStepSoundForced();
    }

    public void pushingStopped()
    {
        playerMovement.pushingStopped();
    }

    public void playBloodFromTorso()
    {
    }

    public void WeaponActivated()
    {
        playerMovement.WeaponActivated();
    }

    public void WeaponDeactivated()
    {
        playerMovement.WeaponDeactivated();
    }

    public void SpawnBullet()
    {
        playerMovement.SpawnBullet();
    }

    /// <summary>
    /// Several event names differ from the PlayerMovement methods they reach, so animation clips
    /// must use the names declared here, such as Reloading, BodyFall or ShowBodyOnRespawn.
    /// </summary>
    public void Reloading()
    {
        playerMovement.PlayReloadingSound();
    }

    public void BodyFall()
    {
        playerMovement.PlayBodyFallSound();
    }

    public void AmmoStartLoading()
    {
        playerMovement.AmmoStartLoading();
    }

    public void AmmoLoaded()
    {
        playerMovement.AmmoLoaded();
    }

    public void AxeAttackSound()
    {
        playerMovement.PlayAxeAttackSound();
    }

    public void ShowBodyOnRespawn()
    {
        playerMovement.showBody();
    }

    public void HideBody()
    {
        playerMovement.hideBody();
    }

    public void PlayPushingSound()
    {
        playerMovement.PlayPushingSound();
    }

    public void IntroFinished()
    {
    }

    public void onIntroStart()
    {
        playerMovement.onIntroStart();
    }

    /// <summary>
    /// Turns the trail on and schedules SetValaskaTrailInactive by name 0.4 seconds later, so the
    /// trail switches off without another event; calling this twice within 0.4 seconds queues two
    /// Invokes, and each one turns the trail off when it runs.
    /// </summary>
    public void SetValaskaTrailActive()
    {
        playerMovement.SetValaskaTrail(true);
        Invoke("SetValaskaTrailInactive", 0.4f);
    }

    public void SetValaskaTrailInactive()
    {
        playerMovement.SetValaskaTrail(false);
    }

    public void ClimbAnimationStarted()
    {
        playerMovement.ClimbAnimationStarted();
    }

    public void ClimbAnimationDone()
    {
        playerMovement.ClimbAnimationDone();
    }
}
