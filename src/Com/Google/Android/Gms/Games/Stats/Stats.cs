namespace Com.Google.Android.Gms.Games.Stats
{
	// Namespace: com.google.android.gms.games.stats
	#pragma warning disable 1591
	public interface Stats /* com.google.android.gms.games.stats.Stats */
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.gms.games.stats']/interface[@name='Stats']/method[@name='loadPlayerStats' and count(parameter)=2 and parameter[1][@type='com.google.android.gms.common.api.GoogleApiClient'] and parameter[2][@type='boolean']]"
		global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);

	}
	#pragma warning restore 1591
}
