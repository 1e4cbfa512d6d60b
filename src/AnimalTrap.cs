/*
 * Plays the "start" animation the first time an object tagged "Player" touches this object,
 * whether through a 2D trigger or a 2D collision, and ignores every later contact.
 */
using UnityEngine;

public class AnimalTrap : MonoBehaviour {

    private static readonly int anim_start = Animator.StringToHash("start");

    private Animator animator;
    /// <summary>
    /// Set by activateTrap and never cleared, so both contact handlers return early afterwards.
    /// </summary>
    private bool activated;

    private void Start()
    {
        animator = GetComponent<Animator>();

    }

    private void activateTrap()
    {
        animator.SetTrigger(anim_start);
        activated = true;
    }

    private void OnTriggerEnter2D(Collider2D other) {

        if (activated)
            return;

        if(other.transform.tag == "Player")
        {
            activateTrap();
        }

    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (activated)
            return;

        if (other.transform.tag == "Player")
        {
            activateTrap();
        }
    }
}
