using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        /// <summary>
        /// Turns the client settings into the native platform configuration.
        /// </summary>
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

       TokenClient CreateTokenClient(bool reset);

        // SetGravityForPopups sets the gravity
        // for popups from the SDK.  Valid values for
        // gravity are: Gravity.TOP, Gravity.BOTTOM, Gravity.LEFT,
        // Gravity.RIGHT, and Gravity.CENTER_HORIZONTAL.
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

       /// <summary>
       /// Stats come back through the callback alongside a status code. Check the status before
       /// using the stats.
       /// </summary>
       void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
    }

    /// <summary>
    /// Progress is a double. The bool given to the callback reports whether the report worked.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
