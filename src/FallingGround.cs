/*
 * Ground that breaks apart when the player touches it, by trigger or by collision. The intact
 * mainPart is swapped for the parts group, and six pieces start simulating physics one after
 * another on timers. When part1 falls, the main collider and any TopDown component are removed and
 * the object is destroyed five seconds later; once activated, it also reacts to player death.
 */
using UnityEngine;

public class FallingGround : MonoBehaviour
{
    public GameObject parts;
    public GameObject mainPart;
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    public GameObject part4;
    public GameObject part5;
    public GameObject part6;

    private BoxCollider2D mainCollider;
    private TopDown topDown;
    private bool activated;
    
    void Start()
    {
        this.mainCollider = this.GetComponent<BoxCollider2D>();
        this.topDown = this.GetComponent<TopDown>();
    }

    void OnEnable()
    {
        GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
    }

    void OnDisable()
    {
        GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
    }

    /// <summary>
    /// Removed on player death once activated, so the broken piece does not stay around after the
    /// player respawns; untouched ground stays.
    /// </summary>
    void onPlayerKilled()
    {
        if (this.activated)
        {
            this.DestroyTotaly();
        }
    }

    private void DestroyTotaly()
    {
        Destroy(this.gameObject);
    }

    private void Part1StartFalling()
    {
        // Each piece stays still until simulated is turned on, so the parts group can be shown
        // intact first.
        this.part1.GetComponent<Rigidbody2D>().simulated = true;

        Destroy(this.mainCollider);

        if (this.topDown != null)
        {
            Destroy(this.topDown);
        }

        Invoke("DestroyTotaly", 5);
    }

    private void Part2StartFalling()
    {
        this.part2.GetComponent<Rigidbody2D>().simulated = true;
    }

    private void Part3StartFalling()
    {
        this.part3.GetComponent<Rigidbody2D>().simulated = true;
    }

    private void Part4StartFalling()
    {
        this.part4.GetComponent<Rigidbody2D>().simulated = true;
    }

    private void Part5StartFalling()
    {
        this.part5.GetComponent<Rigidbody2D>().simulated = true;
    }

    private void Part6StartFalling()
    {
        this.part6.GetComponent<Rigidbody2D>().simulated = true;
    }

    void StartFalling()
    {
        // This is set before anything else, so whichever callback comes second, trigger or
        // collision, cannot start a second sequence.
        this.activated = true;
        this.parts.SetActive(true);
        this.mainPart.SetActive(false);

        // The drop order after activation is part5 at 0.5 s, part6 at 1 s, part4 at 1.5 s, part1
        // at 2 s, part2 at 2.2 s and part3 at 2.3 s. Destruction follows at 7 s, five seconds
        // after part1.
        Invoke("Part5StartFalling", 0.5f);
        Invoke("Part6StartFalling", 1f);
        Invoke("Part4StartFalling", 1.5f);
        Invoke("Part1StartFalling", 2f);
        Invoke("Part2StartFalling", 2.2f);
        Invoke("Part3StartFalling", 2.3f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (activated)
        {
            return;
        }

        if (other.transform.tag == "Player")
        {
            this.StartFalling();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (activated)
        {
            return;
        }

        if (other.transform.tag == "Player")
        {
            this.StartFalling();
        }
    }
}
