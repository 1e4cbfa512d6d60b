using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour {
    /// <summary>
    /// This field hides the inherited Behaviour.enabled, so setting it does not stop Unity from
    /// calling Update.
    /// </summary>
    public bool enabled;

    public Text FPSText;
    public float updateInterval = 0.5f;

    private float accum   = 0; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

	void Start()
	{

		if( !FPSText )
		{
			// Without a text target the counter turns itself off before the timer is set.
			enabled = false;
			return;
		}
        
        timeleft = updateInterval; 

        if (!enabled)
        {
            FPSText.enabled = false;
        }
	}

    void Update()
    {
        if (!enabled)
        {
            return;
        }

        timeleft -= Time.unscaledDeltaTime;
        // Each frame adds its instantaneous rate; the average of these is shown, and a paused game
        // (timeScale 0) adds 0, so it reads 0 FPS.
        accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            FPSText.text = format;

            if (fps < 10)
            {
                // Changing the shared material tints every Text that uses the same material.
                FPSText.material.color = Color.red;
            }
            else
            {
                if (fps < 30)
                {
                    FPSText.material.color = Color.yellow;
                }
                else
                {
                    FPSText.material.color = Color.green;
                }
            }
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
