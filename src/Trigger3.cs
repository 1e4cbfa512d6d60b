/*
 * The first time the Player-tagged object enters the trigger, resets the player's controls and
 * blinks the life-count arrow. ShowArrow and HideArrow schedule each other through Invoke until
 * the arrow has been hidden five times, which leaves it hidden.
 */
using UnityEngine.UI;

using EZ.UI.Dialogs;
using UnityEngine;

/// <summary>
/// Blinks the life-count arrow five times, the first time the player enters.
/// </summary>
public class Trigger3 : MonoBehaviour
{
    public Image lifeCountArrow;
    private PlayerMovement playerMovement;
    private int blinkCount = 5;
    private int blinkCounter;
    private float blinkDuration = 0.35f;
    private bool activated;

    void Start() {
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // activated stays true after the first entry, so entering again does not restart the
        // blink.
        if (!activated && other.transform.tag == "Player")
        {
            playerMovement.ResetControls();
            activated = true;
            ShowArrow();
        }
    }

    void ShowArrow () {
        lifeCountArrow.enabled = true;
        Invoke ("HideArrow", blinkDuration);
    }

    void HideArrow () {
        blinkCounter++;
        lifeCountArrow.enabled = false;
        // blinkCounter counts hides. After the fifth hide the counter is 5, so no further show is
        // scheduled, and the last hide lands about 3.15 s of game time after entry (4 full cycles
        // of 0.7 s plus 0.35 s).
        if (blinkCounter < blinkCount) {
            Invoke ("ShowArrow", blinkDuration);
        }
    }
}
