/*
 * Starts the bomb and fuse animations and explodes after 3.5 seconds, or sooner when hit by a
 * player weapon, a bullet, a thrown player weapon or another explosion. Exploding spawns the
 * explosion prefab, plays the bomb sound and destroys the bomb.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public Animator bombAnimator;
    public Animator knotAnimator;
    public GameObject explosionPrefab;

    private float delayToExplode = 3.5f;


    void Start()
    {
        this.bombAnimator.SetTrigger("start");
        this.knotAnimator.SetTrigger("start");

        Invoke("Explode", this.delayToExplode);
    }

    void Explode()
    {
        Instantiate<GameObject>(this.explosionPrefab, this.transform.position, this.transform.rotation);
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().bombSound);

        // Destroying the object also drops the pending timed Invoke, so an early explosion does
        // not happen a second time.
        Destroy(this.gameObject);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "PlayerWeapon"
            || other.transform.tag == "Bullet"
            || other.transform.tag == "Explosion"
            || other.transform.tag == "PlayerFlyingWeapon"
        )
        {
            this.Explode();
        }
    }
}
