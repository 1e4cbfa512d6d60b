/*
 * Spawns a burst of blood particle objects, each with a random sprite, size and velocity, and
 * throws them in the direction given to setMoveParticlesRight. That call also plays the hit sound,
 * and bullet hits throw the particles farther.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BloodEffect : MonoBehaviour
{
    public List<GameObject> bloodSprites;
    public int particlesCount = 5;
    public float destroyDelay = 1f;
    public AudioClip hitSound;

    private bool moveRight;

    public void setMoveParticlesRight(bool moveRight, bool bullet)
    {
        this.moveRight = moveRight;
        this.doSplash(bullet);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    private void doSplash(bool bullet)
    {
        SoundManager.getInstance().PlaySound(this.hitSound);

        float bulletIncrease = bullet ? 4f : 0f;
        float direction = this.moveRight ? 1 : -1;
        // For bullets the horizontal speed range shifts from 0.25..2.5 to 4.25..6.5, and it is
        // negated when moving left.
        float from = (0.25f + bulletIncrease) * direction;
        float to = (2.5f + bulletIncrease) * direction;

        for (int i = 0; i < this.particlesCount; i++)
        {
            float xVelocity;
            if (this.moveRight)
            {
                xVelocity = Random.Range(from, to);
            }
            else
            {
                // Going left, to is more negative than from, so the bounds are swapped to keep the
                // lower bound first, for example -2.5 to -0.25.
                xVelocity = Random.Range(to, from);
            }
            float yVelocity = Random.Range(0.75f, 2.5f);

            // The integer overload of Range excludes its upper bound, so the index stays below
            // Count.
            int index = Random.Range(0, this.bloodSprites.Count);
            GameObject particle = Instantiate<GameObject>(this.bloodSprites[index], this.transform.position, this.transform.rotation);

            float randomScale = Random.Range(0.3f, 1f);
            particle.transform.localScale = new Vector3(randomScale, randomScale, 1);

            Rigidbody2D particleRigidBody = particle.GetComponent<Rigidbody2D>();
            particleRigidBody.velocity = new Vector2(xVelocity, yVelocity);
        }
    }
}
