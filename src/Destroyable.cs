/*
 * Knocks a part loose when something carrying one of the listed tags enters the trigger. The part
 * is optionally detached from its parent, then its Rigidbody2D is changed so it falls. The axe hit
 * sound is throttled by a coroutine so overlapping hits do not stack it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Destroyable : MonoBehaviour
{
    public string[] destroyableByTags =
        new string[] { "PlayerWeapon", "Player", "HorsePlayer", "PlayerFlyingWeapon" };
    public GameObject destroyablePart;
    public AudioClip axeHitSound;
    public bool removeFromParentOnDestroy;

    private bool ignoreSound;

    void Start()
    {

    }

    IEnumerator delayForSound()
    {
        // Hits within half a second of a played sound stay silent, though the part still reacts to
        // them.
        this.ignoreSound = true;
        yield return new WaitForSeconds(0.5f);
        this.ignoreSound = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        bool destroyableByThisEntity = false;
        for (int i = 0; i < destroyableByTags.Length; i++)
        {
            if (other.transform.tag == destroyableByTags[i])
            {
                destroyableByThisEntity = true;
            }
        }

        if (destroyableByThisEntity)
        {
            if (this.axeHitSound != null && !ignoreSound)
            {
                SoundManager.getInstance().PlaySound(this.axeHitSound);
                StartCoroutine("delayForSound");
            }

            if (this.removeFromParentOnDestroy)
            {
                this.destroyablePart.transform.SetParent(null);
            }

            // FreezePositionX leaves y free, so with a gravity scale of 2 the part drops straight
            // down.
            this.destroyablePart.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
            this.destroyablePart.GetComponent<Rigidbody2D>().gravityScale = 2.0f;
        }
    }
}
