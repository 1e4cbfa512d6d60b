namespace GooglePlayGames.BasicApi
{
    /** Defines the state of the Video Capture UI */
    public enum VideoCaptureOverlayState {
        /// <summary>
        /// Unknown is -1, outside the real states, which run from 1 to 4.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
}
