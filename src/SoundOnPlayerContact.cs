/*
 * Plays a clip once, on the first collision with an object tagged Player or HorsePlayer. Start
 * finds the player object by name, trying Janosik and then HorsePlayer, to read its IPlayer
 * component.
 */
using UnityEngine;

public class SoundOnPlayerContact : MonoBehaviour {

    public AudioClip soundOnPlayerContact;
    private IPlayer playerMovement;
    private GameObject player;
    private bool soundPlayed = false;

    public bool ignoreIfImmortal;

    void Start () {
        player = GameObject.Find ("Janosik");
        if (player == null) {
            player = GameObject.Find ("HorsePlayer");
        }
        playerMovement = (IPlayer)player.GetComponent (typeof(IPlayer));
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (soundPlayed) {
            return;
        }

        // A contact skipped while the player is immortal leaves soundPlayed false, so a later
        // contact can still play the sound.
        if (ignoreIfImmortal && playerMovement.isImmortal()){
            return;
        }

        if (other.transform.tag == "Player" || other.transform.tag == "HorsePlayer") {
            soundPlayed = true;
            SoundManager.getInstance().PlaySound (soundOnPlayerContact);
        }
    }
}
