namespace GooglePlayGames.BasicApi
{
    /** The Capture Mode for the Video. File or Stream */
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is negative. Usable modes start at 0.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }
}
