namespace GooglePlayGames.BasicApi
{
    /** Defines the quality options for the captured video */
    public enum VideoQualityLevel {
        /// <summary>
        /// Quality rises from SD at 0 to FullHD at 3. Unknown sits below them at -1.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD =3
    }
}
