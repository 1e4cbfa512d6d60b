using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single sound object that holds the effect and music sources and survives scene loads.
/// </summary>
public class SoundManager : MonoBehaviour {

    /// <summary>
    /// Creates the instance from the "SoundManager" resource prefab the first time it is needed.
    /// </summary>
    public static SoundManager getInstance(){
        if (instance == null) {
            GameObject soundManager = Instantiate(Resources.Load("SoundManager")) as GameObject;
            instance = soundManager.GetComponent<SoundManager>();
        }
        return instance;
    }

    public List<AudioClip> songs;

    private int musicCheckInterval = 10;


    private static SoundManager instance = null;
    private int selectedSongIndex = -1;

    void Awake () {
        //If an instance already exists and it's not this one... (Destroy self if instance of the controller has another instance already running?)
        if(instance && instance.GetInstanceID() != GetInstanceID()) {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start(){
        musicCheck();
    }

    void StartNextSong(){
        // Returns early with no songs or while music plays; the musicCheck loop calls it again
        // later.
        if(songs==null || songs.Count == 0 || musicSource.isPlaying){
            return;
        }

        int selectedIndex = UnityEngine.Random.Range(0, songs.Count);
        // Avoids repeating the last song by moving to the next index and wrapping. For example,
        // with 3 songs, last 2 and roll 2, song 0 plays. With one song it repeats.
        if(selectedIndex != -1 && selectedIndex == selectedSongIndex){
            selectedIndex++;
            if(selectedIndex >= songs.Count){
                selectedIndex = 0;
            }
        }

        selectedSongIndex = selectedIndex;
        AudioClip song = songs[selectedIndex];
        musicSource.Stop();
        musicSource.PlayOneShot(song);
        Invoke("StartNextSong", song.length + 0.25f);
    }

    void musicCheck(){
        if(!musicSource.isPlaying){
            StartNextSong();
        }
        // Reschedules itself every musicCheckInterval (10) seconds for the lifetime of the object.
        Invoke("musicCheck", musicCheckInterval);
    }

    public AudioSource efxSource;                   //Drag a reference to the audio source which will play the sound effects.
    public AudioSource efxSourceConstantPitch;      //Drag a reference to the audio source which will play the sound effects with constant pitch.
    public AudioSource efxSourceLoops;              //Drag a reference to the audio source which will play the looping sound.
    public AudioSource musicSource;                 //Drag a reference to the audio source which will play the music.

    [Header("Common Sounds")]
    public AudioClip attackSound;
    public AudioClip[] hurtSounds;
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

    public float lowPitchRange = 0.95f;             //The lowest a sound effect will be randomly pitched.
    public float highPitchRange = 1.05f;    

    private float getRandomPitch(){
        return Random.Range (lowPitchRange, highPitchRange);
    }

    /// <summary>
    /// The pitch stays on efxSourceConstantPitch, so later constant-pitch calls use it too.
    /// </summary>
    public void PlaySound (AudioClip clip, float pitch){
        efxSourceConstantPitch.pitch = pitch;
        efxSourceConstantPitch.PlayOneShot(clip);
    }

    public void PlaySound (AudioClip clip){
        PlaySound(clip, false);
    }

    public void PlaySoundInVolume (AudioClip clip, float volume){
        efxSourceConstantPitch.PlayOneShot(clip, volume);
    }

    public void PlaySound (AudioClip clip, bool constantPitch){
        if(constantPitch){
            efxSourceConstantPitch.PlayOneShot(clip);
        }else{
            // Random pitch between lowPitchRange and highPitchRange, 0.95 to 1.05 by default.
            efxSource.pitch = getRandomPitch();
            efxSource.PlayOneShot (clip);
        }
    }

    public void PlayRandomSound (AudioClip[] clips, int percentageToPlay){
        // The integer roll is 0..99. percentageToPlay 30 plays about 30% of the time, 0 never, and
        // 100 or more always.
        int randomPercentage = Random.Range(0, 100);

        if(randomPercentage < percentageToPlay){
            PlayRandomSound(clips);
        }
    }

    public void PlayRandomSound (AudioClip[] clips){
        // clips must not be empty, or indexing element 0 throws.
        int randomIndex = Random.Range(0, clips.Length);
        
        efxSource.pitch = getRandomPitch();
        efxSource.PlayOneShot (clips[randomIndex]);
    }

    public void StartLoopSound(AudioClip loopSound){
        efxSourceLoops.Stop();
        efxSourceLoops.clip = loopSound;
        efxSourceLoops.Play();
    }

    public void StopLoopSound(){
        efxSourceLoops.Stop();
    }

    public void PlayAchievementSound(){
        PlaySound(achievementSound, 1.0f);
    }
}
