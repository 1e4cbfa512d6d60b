using UnityEngine;
using EZ.UI.Dialogs;
using UnityEngine.UI;

/// <summary>
/// Locks the player in place with attack enabled, so the vase must be hit.
/// </summary>
public class Trigger1 : MonoBehaviour
{
    public Image moveRightButton;
    public Image moveLeftButton;
    public Image attackButton;
    public Image fireButton;
    public Image jumpButton;
    
    private PlayerMovement playerMovement;

    void Start() {
        // This requires an object tagged Player that has PlayerMovement when the scene starts.
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            attackButton.enabled = true;
            // Controls are reset before the buttons are hidden so that no held input keeps the
            // player moving.
            playerMovement.ResetControls();
            jumpButton.enabled = false;
            moveLeftButton.enabled = false;
            moveRightButton.enabled = false;
        }
    }
}
