/*
 * When this object is disabled, turns the attack, move and jump buttons back on if the attack
 * button still exists. trigger2 is destroyed whether or not they do.
 */
using UnityEngine;
using EZ.UI.Dialogs;
using UnityEngine.UI;

public class OnVase2Destroyed : MonoBehaviour
{
    public Image moveRightButton;
    public Image moveLeftButton;
    public Image attackButton;
    public Image fireButton;
    public Image jumpButton;
    public GameObject trigger2;

    void OnDisable() {
        if (attackButton != null) {
            attackButton.enabled = true;
            moveLeftButton.enabled = true;
            moveRightButton.enabled = true;
            jumpButton.enabled = true;
        }
        // This is outside the null check, so trigger2 is removed even after the buttons are gone.
        Destroy(trigger2);
    }
}
