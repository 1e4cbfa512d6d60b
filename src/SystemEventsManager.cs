/*
 * Static hub for one pause event. FireGamePausedEvent passes the paused flag to every subscriber
 * and does nothing when there are none.
 */
using UnityEngine;

public class SystemEventsManager : MonoBehaviour {
    public delegate void PauseEventDelegate(bool gamePaused);

    public static PauseEventDelegate onGamePaused;

    public static void FireGamePausedEvent(bool gamePaused) {
        if (onGamePaused != null) {
            onGamePaused(gamePaused);
        }
    }
}
