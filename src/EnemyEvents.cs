/*
 * Relays parameterless calls to the assigned EnemyController, each method forwarding to one
 * controller method with a fixed argument. The paired In and NOT methods set and clear the
 * animation flags that gate the controller's movement, and the weapon and pistol pairs switch the
 * hit colliders on and off.
 */
using UnityEngine;

public class EnemyEvents : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before any method here is called, since each one uses it without a check.
    /// </summary>
    public EnemyController enemyController;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void WeaponActivated()
    {
        enemyController.WeaponActivated();
    }

    public void WeaponDeactivated()
    {
        enemyController.WeaponDeactivated();
    }

    /// <summary>
    /// This pair brackets the attack clip; movement during an attack happens only between these two
    /// calls.
    /// </summary>
    public void IsInAttackAnimation()
    {
        enemyController.setIsInAttackAnimation(true);
    }

    public void IsNOTInAttackAnimation()
    {
        enemyController.setIsInAttackAnimation(false);
    }

    public void IsInRunningAnimation()
    {
        enemyController.setIsRunning(true);
    }

    public void IsNOTInRunningAnimation()
    {
        enemyController.setIsRunning(false);
    }

    public void IsInWalkingAnimation()
    {
        enemyController.setIsWalking(true);
    }

    public void IsNOTInWalkingAnimation()
    {
        enemyController.setIsWalking(false);
    }

    public void IsInFireAnimation()
    {
        enemyController.setIsFireing(true);
    }

    public void IsNOTInFireAnimation()
    {
        enemyController.setIsFireing(false);
    }

    public void IsInAttackWithPistolAnimation()
    {
        enemyController.setIsAttackingWithPistol(true);
    }

    public void IsNOTInAttackWithPistolAnimation()
    {
        enemyController.setIsAttackingWithPistol(false);
    }

    /// <summary>
    /// Enables and disables the pistol's hit collider through ActivatePistolAttack.
    /// </summary>
    public void PistolActivated()
    {
        enemyController.ActivatePistolAttack(true);
    }

    public void PistolDectivated()
    {
        enemyController.ActivatePistolAttack(false);
    }

    public void SpawnBullet()
    {
        enemyController.SpawnBullet();
    }

    public void BodyFall()
    {
        enemyController.PlayBodyFallSound();
    }

    public void PlayAttackSound()
    {
        enemyController.PlayAttackSound();
    }
}
