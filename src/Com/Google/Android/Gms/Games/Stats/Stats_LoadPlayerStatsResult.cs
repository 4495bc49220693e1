namespace Com.Google.Android.Gms.Games.Stats
{
	// Namespace: com.google.android.gms.games.stats
	#pragma warning disable 1591
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.gms.games.stats']/interface[@name='Stats.LoadPlayerStatsResult']/method[@name='getPlayerStats' and count(parameter)=0]"
		global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();

	}
	#pragma warning restore 1591
}
