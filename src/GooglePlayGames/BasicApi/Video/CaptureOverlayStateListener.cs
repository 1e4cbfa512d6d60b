namespace GooglePlayGames.BasicApi.Video
{
    /** An Interface used to listen to updates for the current capture state */
    public interface CaptureOverlayStateListener
    {
        /** Called when the capture state for video changes. */
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }
}
