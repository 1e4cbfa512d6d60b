// Stand-in for the Java-bound Google Play services types (Com.Google.Android.Gms..., Sharpen) that only the fragments in src/Com name: empty declarations.
namespace Sharpen
{
    internal static class SharpenStandIn
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }

    public class Status
    {
    }

    public interface PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
