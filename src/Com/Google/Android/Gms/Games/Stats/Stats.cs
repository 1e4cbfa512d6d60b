/*
 * Declares an API that loads player statistics through a GoogleApiClient and returns a pending
 * result, whose result type exposes the loaded PlayerStats.
 */
using Sharpen;
using Com.Google.Android.Gms.Common.Api;

using ArrayList = System.Collections.ArrayList;
using GoogleApiClient = Com.Google.Android.Gms.Common.Api.GoogleApiClient;

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats
	{
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats (GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
	public interface Stats_LoadPlayerStatsResult : Result
	{
		PlayerStats getPlayerStats ();
	}
}
