/*
 * When this object is disabled, turns the move and jump buttons back on and destroys trigger1. The
 * check on moveLeftButton skips all of this, including the destroy, once that image is destroyed
 * or unassigned.
 */
using UnityEngine;
using EZ.UI.Dialogs;
using UnityEngine.UI;

public class OnVase1Destroyed : MonoBehaviour
{
    public Image moveRightButton;
    public Image moveLeftButton;
    public Image attackButton;
    public Image fireButton;
    public Image jumpButton;
    public GameObject trigger1;

    void OnDisable() {
        if (moveLeftButton != null) {
            moveLeftButton.enabled = true;
            moveRightButton.enabled = true;
            jumpButton.enabled = true;
            Destroy(trigger1);
        }
    }
}
