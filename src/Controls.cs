/*
 * Bridges on-screen touch buttons to the player: each pressed/unpressed pair sets one input flag
 * on PlayerMovement, and the left and right handlers also switch their button image between a dim
 * and a bright tint. The pause button goes to an optional PauseController on the PAUSE_CANVAS
 * object, and the matrix button fires a global event without touching the player. Both references
 * are resolved in Start, so a button callback before Start would hit a null player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controls : MonoBehaviour
{
    PlayerMovement playerMovement;
    PauseController pauseController;

    /// <summary>
    /// Both colors are the same white and differ only in alpha, 0.6 while idle and 0.9 while held.
    /// </summary>
    Color unactiveControlsColor = new Color(1f, 1f, 1f, 0.6f); 
    Color activeControlsColor = new Color(1f, 1f, 1f, 0.9f); 
    // Start is called before the first frame update
    void Start()
    {
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        GameObject pauseObject = GameObject.Find("PAUSE_CANVAS");
        // A scene may lack the pause canvas; pauseController then stays null and the pause button
        // does nothing.
        if (pauseObject != null)
        {
            pauseController = pauseObject.GetComponent<PauseController>();
        }
    }

    public void LeftButtonPressed()
    {
        playerMovement.button_LEFT.color = activeControlsColor;
        playerMovement.setLeftArrowPressed(true);
    }
    public void LeftButtonUnpressed()
    {
        playerMovement.button_LEFT.color = unactiveControlsColor;
        playerMovement.setLeftArrowPressed(false);
    }

    public void RightButtonPressed()
    {
        playerMovement.button_RIGHT.color = activeControlsColor;
        playerMovement.setRightArrowPressed(true);
    }
    public void RightButtonUnpressed()
    {
        playerMovement.button_RIGHT.color = unactiveControlsColor;
        playerMovement.setRightArrowPressed(false);
    }

    public void UpButtonPressed()
    {
        playerMovement.setUpArrowPressed(true);
    }
    public void UpButtonUnpressed()
    {
        playerMovement.setUpArrowPressed(false);
    }

    public void AttackButtonPressed()
    {
        playerMovement.setAttackPressed(true);
    }
    public void AttackButtonUnpressed()
    {
        playerMovement.setAttackPressed(false);
    }

    public void FireButtonPressed()
    {
        playerMovement.setFirePressed(true);
    }
    public void FireButtonUnpressed()
    {
        playerMovement.setFirePressed(false);
    }

    public void ActionButtonPressed()
    {
        playerMovement.setActionPressed(true);
    }
    public void ActionButtonUnpressed()
    {
        playerMovement.setActionPressed(false);
    }

    public void PauseButtonPressed()
    {
        if (pauseController != null)
        {
            pauseController.pauseClicked();
        }
    }
    public void PauseButtonUnpressed()
    {
        
    }

    /// <summary>
    /// Only the release raises the event, so one tap fires it exactly once.
    /// </summary>
    public void MatrixButtonUnpressed()
    {
        GamePlayEventsManager.FireMatrixActivationEvent();
    }
}
