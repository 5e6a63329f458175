namespace Com.Google.Android.Gms.Games.Stats {
public partial interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result {
/// <summary>
/// <para>Gets the player stats. </para>
/// </summary>
/// <returns>
/// <para>The player stats. May be null if there were no player stats. </para>
/// </returns>
global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
}
public partial interface Stats {
/// <summary>
/// <para>Loads player stats for the currently signed in player and caches them locally. </para>
/// </summary>
/// <returns>
/// <para>A pending result which must be resolved to get the player stats loaded unless the API client disconnects before the result is available. On success, the result will include the loaded player stats or null if the player stats could not be loaded from the server and no cached player stats are available.</para>
/// </returns>
/// <java-params>
/// <para>@param forceReload If true, this call will clear any locally cached data and attempt to fetch the latest data from the server. This would attempt to use available network connection. This will take effect only for the duration of this call. </para>
/// </java-params>
global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
}
}
