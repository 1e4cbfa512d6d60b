/*
 * When an object tagged Player enters this 2D trigger, resets that player's controls and disables
 * the attack, jump and both move buttons. The fire button is left as it is. Every entry repeats
 * this.
 */
using UnityEngine;
using EZ.UI.Dialogs;
using UnityEngine.UI;

/// <summary>
/// Disables the move, jump and attack buttons when the player enters.
/// </summary>
public class Trigger2 : MonoBehaviour
{


    public Image moveRightButton;
    public Image moveLeftButton;
    public Image attackButton;
    public Image fireButton;
    public Image jumpButton;
    
    private PlayerMovement playerMovement;

    void Start() {
        // Needs an object tagged Player with a PlayerMovement when this starts. Otherwise the
        // lookup throws and the later entry handling fails.
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            attackButton.enabled = false;
            playerMovement.ResetControls();
            jumpButton.enabled = false;
            moveLeftButton.enabled = false;
            moveRightButton.enabled = false;
        }
    }
}
