/*
 * Springs once when the player enters its trigger: each listed part with a Rigidbody2D stops being
 * kinematic so physics takes over, and later triggers are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class Trap : MonoBehaviour
{
    public List<Transform> trapKinematicParts;
    public AudioClip sound;

    bool activated;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (activated)
        {
            return;
        }
        if (other.transform.tag == "Player")
        {
            for(int i = 0; i < trapKinematicParts.Count; i++)
            {
                Transform kTrap = trapKinematicParts[i];
                Rigidbody2D r2 = kTrap.GetComponent<Rigidbody2D>();
                if(r2 != null)
                {
                    r2.isKinematic = false;
                }
                
                // Inside the loop, so the sound plays once per listed part rather than once per
                // trap.
                if(sound != null)
                {
                    SoundManager.getInstance().PlaySound(sound);
                }
            }
            activated = true;
        }
    }


}
