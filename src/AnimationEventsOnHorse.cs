/*
 * Forwards animation events from the horse-riding clips to the RunnerController on the object
 * tagged "HorsePlayer", with event names that partly differ from the methods they call.
 */
using UnityEngine;

public class AnimationEventsOnHorse : MonoBehaviour
{
    RunnerController playerMovement;
    // Start is called before the first frame update
    void Start()
    {
        GameObject horsePlayer = GameObject.FindGameObjectWithTag("HorsePlayer");
        // With no horse player in the scene the component removes itself, so no forwarding method
        // can run against a null playerMovement.
        if(horsePlayer == null)
        {
            Destroy(this);
            return;
        }
        playerMovement = horsePlayer.GetComponent<RunnerController>();
    }

    public void onAxeThrowen()
    {
        playerMovement.onAxeThrowen();
    }

    public void playFootStepParticlesFront()
    {
        playerMovement.playFootStepParticlesFront();
    }

    public void playFootStepParticlesRear()
    {
        playerMovement.playFootStepParticlesRear();
    }

    public void onFallOnGround()
    {
        playerMovement.onFallOnGround();
    }

    public void playHorseFootstepSound()
    {
        playerMovement.playHorseRunningSound();
    }

    public void onHorseStop()
    {
        playerMovement.onHorseStop();
    }

    public void bodyFallSound()
    {
        playerMovement.bodyFall();
    }
}
