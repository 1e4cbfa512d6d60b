/*
 * Fires the spear animation trigger after startDelay, then repeats it every idleTime seconds by
 * rescheduling itself. ResetSpear clears a trigger that is still pending.
 */
using UnityEngine;

public class EjectingSpear : MonoBehaviour
{
    public float startDelay; // prvotne nastavene

    private readonly static int anim_start = Animator.StringToHash("start");
    private Animator animator;
    public float idleTime = 2f;

    void Start()
    {
        this.animator = this.GetComponentInChildren<Animator>();
        Invoke("EjectSpear", this.startDelay);
    }

    private void EjectSpear()
    {
        this.animator.SetTrigger(anim_start);
        Invoke("EjectSpear", idleTime);
    }

    public void ResetSpear()
    {
        this.animator.ResetTrigger(anim_start);
    }
}
