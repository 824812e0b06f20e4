// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms): the types the plug-in's files name.
namespace Com.Google.Android.Gms.Common.Api
{
	public class GoogleApiClient {}
	public class PendingResult<R> {}
	public class Status {}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats {}
	public class Stats_LoadPlayerStatsResultObject {}
}
