/*
 * Breaks a vase when a player weapon, bullet or flying weapon touches it by trigger or collision:
 * it plays a sound, hides a sprite and the optional main part, triggers the break animation,
 * spawns objects and an optional bomb, shows the shard sprites, then removes the whole object
 * after 5 seconds. The destroyed flag makes each vase break once.
 */
using UnityEngine;

public class Vase : MonoBehaviour
{
    public GameObject mainPart;
    public SpriteRenderer[] vaseParts;

    public Animator animator;

    bool destroyed;

    private void DestroyVaseCompletly()
    {
        Destroy(gameObject);
    }

    private void DestroyVase()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().vaseDestroyedSound);
        destroyed = true;
        // GetComponentInChildren checks this object before its children, so this hides the first
        // SpriteRenderer found there.
        GetComponentInChildren<SpriteRenderer>().enabled = false;
        animator.SetTrigger("destroyed");
        if (mainPart != null)
        {
            mainPart.SetActive(false);
        }
        // A SpawnObjects on the same object is required here; only the bomb spawner is optional.
        GetComponent<SpawnObjects>().spawnObjects();
        SpawnBomb bomb = GetComponent<SpawnBomb>();
        if (bomb)
        {
            bomb.spawnObjects();
        }

        for (int i = 0; i < vaseParts.Length; i++)
        {
            vaseParts[i].enabled = true;
        }
        Invoke("DestroyVaseCompletly", 5f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (destroyed)
        {
            return;
        }
        if (other.transform.tag == "PlayerWeapon" || other.transform.tag == "Bullet" || other.transform.tag == "PlayerFlyingWeapon")
        {
            DestroyVase();
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (destroyed)
        {
            return;
        }
        if (other.transform.tag == "PlayerWeapon" || other.transform.tag == "Bullet" || other.transform.tag == "PlayerFlyingWeapon")
        {
            DestroyVase();
        }
    }
}
