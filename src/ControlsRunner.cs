/*
 * Touch-button handler for the horse-riding mode: up and fire map to RunnerController flags, and
 * the matrix button fires the same global event as on foot. With no "HorsePlayer" object the
 * component destroys itself in Start.
 */
using UnityEngine;

public class ControlsRunner : MonoBehaviour
{
    RunnerController playerMovement;
    // Start is called before the first frame update
    void Start()
    {
        GameObject horsePlayer = GameObject.FindGameObjectWithTag("HorsePlayer");
        if (horsePlayer == null)
        {
            Destroy(this);
            return;
        }
        playerMovement = horsePlayer.GetComponent<RunnerController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpButtonPressed()
    {
        playerMovement.setUpArrowPressed(true);
    }
    public void UpButtonUnpressed()
    {
        playerMovement.setUpArrowPressed(false);
    }

    /// <summary>
    /// The fire button sets the runner's attack flag, not a fire flag.
    /// </summary>
    public void FireButtonPressed()
    {
        playerMovement.setAttackPressed(true);
    }
    public void FireButtonUnpressed()
    {
        playerMovement.setAttackPressed(false);
    }

    public void MatrixButtonUnpressed()
    {
        GamePlayEventsManager.FireMatrixActivationEvent();
    }
}
