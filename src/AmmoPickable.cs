/*
 * Lets the player collect an ammo pickup: it raises the ammo pickup event and then removes the
 * pickup's parent object.
 */
using UnityEngine;

public class AmmoPickable : MonoBehaviour
{
    private IPlayer playerMovement;

    void Start()
    {
        GameObject player = GameObject.Find("Janosik");
        if (player == null)
        {
            player = GameObject.Find("HorsePlayer");
        }

        playerMovement = (IPlayer) player.GetComponent(typeof(IPlayer));
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            // The pickup is taken only while one more bullet stays within the maximum. With a
            // maximum of 6, a count of 5 collects it, while a count of 6 leaves it lying.
            if (this.playerMovement.getBulletsCount() + 1 <= this.playerMovement.getMaxBulletsCount())
            {
                GamePlayEventsManager.FireAmmoPickupEvent();
                Destroy(this.gameObject.transform.parent.gameObject);
            }
        }
    }
}
