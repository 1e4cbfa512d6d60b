/*
 * Marks a checkpoint the first time the player enters its trigger. It plays the hook fall
 * animation, registers itself with the game manager as the new checkpoint and raises the
 * checkpoint event; setAsInitial marks it reached without the event.
 */
using UnityEngine;

public class CheckpointGillotine : MonoBehaviour
{
    public GameObject hook;
    public Transform respawnPosition;

    private PlayerMovement playerMovement;
    private bool checkpointReached;
    private Animator animator;

    void Start()
    {
        this.playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        this.animator = this.GetComponent<Animator>();
    }

    public void setAsInitial()
    {
        // This does not rely on the cached animator field, so it works even when called before
        // Start has run.
        this.GetComponent<Animator>().SetTrigger("doHookFall");
        this.checkpointReached = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Once reached, whether by entering or through setAsInitial, later entries do nothing, so
        // the checkpoint is registered only once.
        if (checkpointReached)
        {
            return;
        }

        if (other.transform.tag == "Player")
        {
            this.animator.SetTrigger("doHookFall");
            this.checkpointReached = true;

            GameManager.getInstance().setNewCheckpoint(this);
            GamePlayEventsManager.FireCheckpointReachedEvent();
        }
    }

    public void hideHook()
    {
        this.hook.GetComponent<SpriteRenderer>().enabled = false;
    }

    public void PlayRopeBrakesSound()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().ropeBreaksSound);
    }

    public void PlayHookFallSound()
    {
        SoundManager.getInstance().PlaySound(SoundManager.getInstance().hookFallSound);
    }
}
