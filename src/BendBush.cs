/*
 * Plays a bend animation on a bush when the player walks into its trigger, choosing left or right
 * from the way the player faces. A bend is accepted only while the bush is idle; once it bends it
 * stays non-idle until setIdle re-arms it. With effects turned off in the game manager, the
 * component removes itself.
 */
using UnityEngine;

public class BendBush : MonoBehaviour
{
    private IPlayer playerMovement;
    private Animator animator;

    // if player didn't change position, we don't want the bush to swing
    private Vector3 playerLastPosition;
    private bool isIdle = true;
    private Rigidbody2D playerRigidBody;
    private GameObject player;

    void Start()
    {
        if (!GameManager.getInstance().getUseEffects())
        {
            // Destroy is carried out at the end of the frame, so the rest of Start still runs
            // once.
            Destroy(this);
        }

        this.player = GameObject.Find("Janosik");
        if (this.player == null)
        {
            this.player = GameObject.Find("HorsePlayer");
        }

        this.playerMovement = (IPlayer)this.player.GetComponent(typeof(IPlayer));
        this.animator = this.gameObject.GetComponent<Animator>();
        this.playerLastPosition = player.transform.position;
        this.playerRigidBody = this.player.GetComponent<Rigidbody2D>();
    }

    public void setIdle()
    {
        this.isIdle = true;
    }

    void Update()
    {
        // if enemy is moving next to bushes, we want this to move all the time
        this.animator.SetBool("animating", true);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.isIdle)
        {
            return;
        }

        if (this.playerLastPosition == this.player.transform.position)
        {
            return;
        }

        if (other.transform.tag == "Player")
        {
            if (this.playerMovement.isLookingRight())
            {
                this.animator.SetTrigger("doBendRight");
            }
            else
            {
                this.animator.SetTrigger("doBendLeft");
            }
            // Cleared until setIdle is called, so repeated trigger entries during one bend are
            // ignored.
            this.isIdle = false;
            this.playerLastPosition = this.player.transform.position;
        }
    }
}
