/*
 * Cycles a set of spike animators between shown and hidden: the first hide comes after
 * dangerousDuration plus delay, then safe and dangerous phases alternate through Invoke for
 * safeDuration and dangerousDuration. The eject sound plays only when the main camera is within 9
 * units.
 */
using UnityEngine;

public class SpikeSphere : MonoBehaviour
{
    public AudioClip ejectSound;

    public Animator[] spikes;
    /// <summary>
    /// Added only to the first cycle, so it shifts the whole pattern in time.
    /// </summary>
    public float delay;
    readonly int anim_hidden = Animator.StringToHash("hidden");

    Transform camera;
    public float dangerousDuration = 1;
    public float safeDuration = 1;
    // Start is called before the first frame update
    void Start()
    {
        camera = Camera.main.transform;
        Invoke("goSafe", dangerousDuration + delay);
    }

    private void goSafe()
    {
        for (int i = 0; i < spikes.Length; i++)
        {
            spikes[i].SetBool(anim_hidden, true);
        }
        Invoke("goDangerous", safeDuration);
    }

    private void goDangerous()
    {
        if (isPlayerNear())
        {
            SoundManager.getInstance().PlaySound(ejectSound, 1f);
        }
        for (int i = 0; i < spikes.Length; i++)
        {
            spikes[i].SetBool(anim_hidden, false);
        }
        Invoke("goSafe", dangerousDuration);
    }

    private bool isPlayerNear()
    {
        float dist = Vector2.Distance(camera.position, transform.position);
        return dist < 9f;
    }
}
