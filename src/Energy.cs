/*
 * An energy pickup collected by the player or the horse player. On first touch it plays the pickup
 * sound, raises the energy pickup event, hides its sprites, starts the big glow animation and
 * destroys itself a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Energy : MonoBehaviour
{
    public Animator bigGlowAnimator;
    public AudioClip pickupSound;
    public SpriteRenderer energy;
    public SpriteRenderer smallGlow;

    private IPlayer playerMovement;
    private bool picked;

    void Start()
    {
        GameObject player = GameObject.Find("Janosik");
        if (player == null)
        {
            player = GameObject.Find("HorsePlayer");
        }

        this.playerMovement = (IPlayer)player.GetComponent(typeof(IPlayer));
    }

    private void DestroyTotal()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (picked)
        {
            return;
        }

        if (other.transform.tag == "Player" || other.transform.tag == "HorsePlayer")
        {
            // This is set first, so further trigger entries during the one-second glow do nothing.
            this.picked = true;
            SoundManager.getInstance().PlaySound(pickupSound, true);
            GamePlayEventsManager.FireEnergyPickupEvent();

            this.smallGlow.enabled = false;
            this.energy.enabled = false;

            this.bigGlowAnimator.SetTrigger("start");

            Invoke("DestroyTotal", 1);
        }
    }
}
