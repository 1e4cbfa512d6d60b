/*
 * Copies the music and sound-effect clips set in the Inspector into the SoundManager singleton.
 * Start uses SoundManager's attackSound as a marker: while it is null, every clip in songsToAdd is
 * appended to the songs list and every effect field is assigned. Once attackSound is set, any
 * later Start skips all of this, so the songs are not appended twice. The guard therefore depends
 * on attackSound being assigned on this component. If it is left null, the marker stays null and
 * the next Start repeats the copy, adding the songs again.
 */
using UnityEngine;

public class SfXPreloader : MonoBehaviour {

    public AudioClip[] songsToAdd;

    [Header("Common Sounds")]
    public AudioClip attackSound;
    public AudioClip[] axeHitSounds;
    public AudioClip reloadingSound;
    public AudioClip bodyFallSound;
    public AudioClip pickupAmmoSound;
    public AudioClip fireSound;
    public AudioClip woodenObjectDestroyedSound;
    public AudioClip vaseDestroyedSound;
    public AudioClip bombSound;
    public AudioClip hookFallSound;
    public AudioClip ropeBreaksSound;
    public AudioClip moneybagSound;
    public AudioClip energySound;
    public AudioClip winSound;
    public AudioClip coins;
    public AudioClip matrixActivationSound;
    public AudioClip teleportSound;
	public AudioClip pushingSound;
	public AudioClip achievementSound;
	public AudioClip chainSound;

    // Use this for initialization
    void Start () {

        if (SoundManager.getInstance().attackSound == null) {

            // preload game songs
            for (int a = 0; a < songsToAdd.Length; a++) {
                // Appends to the existing list without clearing it. That is why the guard above
                // matters.
                SoundManager.getInstance().songs.Add(songsToAdd[a]);
            }

            // add sfx songs
            SoundManager.getInstance().attackSound = attackSound;
            // Arrays are reference types, so SoundManager holds the same array object as this
            // component rather than a copy.
            SoundManager.getInstance().axeHitSounds = axeHitSounds;
            SoundManager.getInstance().reloadingSound = reloadingSound;
            SoundManager.getInstance().bodyFallSound = bodyFallSound;
            SoundManager.getInstance().pickupAmmoSound = pickupAmmoSound;
            SoundManager.getInstance().fireSound = fireSound;
            SoundManager.getInstance().woodenObjectDestroyedSound = woodenObjectDestroyedSound;
            SoundManager.getInstance().vaseDestroyedSound = vaseDestroyedSound;
            SoundManager.getInstance().bombSound = bombSound;
            SoundManager.getInstance().hookFallSound = hookFallSound;
            SoundManager.getInstance().ropeBreaksSound = ropeBreaksSound;
            SoundManager.getInstance().moneybagSound = moneybagSound;
            SoundManager.getInstance().energySound = energySound;
            SoundManager.getInstance().winSound = winSound;
            SoundManager.getInstance().coins = coins;
            SoundManager.getInstance().matrixActivationSound = matrixActivationSound;
            SoundManager.getInstance().teleportSound = teleportSound;
			SoundManager.getInstance().pushingSound = pushingSound;
			SoundManager.getInstance().achievementSound = achievementSound;
			SoundManager.getInstance().chainSound = chainSound;
        }
    }
}
