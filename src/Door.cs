/*
 * A breakable door that takes three weapon hits and spawns objects through SpawnObjects on each
 * hit, plus once more on the last. After the third hit it disables its collider, hides the listed
 * sprites and deletes itself two seconds later.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public SpriteRenderer[] partsToHideAfterDestroy;

    private SpawnObjects spawnObjects;
    private int energy = 3;
    private bool canBeDammaged = true;

    void Start()
    {
        this.spawnObjects = this.GetComponent<SpawnObjects>();
    }

    private void DeleteDoor()
    {
        Destroy(this.gameObject);
    }

    void canBeDammagedAgain()
    {
        this.canBeDammaged = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (this.energy <= 0)
        {
            return;
        }

        if (!this.canBeDammaged)
        {
            return;
        }

        if (other.transform.tag == "PlayerWeapon" || other.transform.tag == "PlayerFlyingWeapon")
        {
            // A half-second cooldown: trigger entries in quick succession count as one hit and
            // cost one point of energy.
            this.canBeDammaged = false;
            Invoke("canBeDammagedAgain", 0.5f);
            this.spawnObjects.spawnObjects();

            this.energy--;

            SoundManager.getInstance().PlayRandomSound(SoundManager.getInstance().axeHitSounds);

            if (this.energy <= 0)
            {
                this.spawnObjects.spawnObjects();
                SoundManager.getInstance().PlaySound(SoundManager.getInstance().woodenObjectDestroyedSound);

                Invoke("DeleteDoor", 2f);

                // The collider goes off at once, so nothing more reaches OnTriggerEnter2D during
                // the two-second wait.
                this.GetComponent<BoxCollider2D>().enabled = false;

                for (int i = 0; i < this.partsToHideAfterDestroy.Length; i++)
                {
                    this.partsToHideAfterDestroy[i].enabled = false;
                }
            }
        }
    }
}
