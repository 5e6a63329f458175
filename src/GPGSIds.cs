/// <summary>
/// Leaderboard IDs that GameManager.UpdateLeaderboards passes to Social.ReportScore.
/// </summary>
public static class GPGSIds
{
	public const string leaderboard_score = "YOUR_SCORE_LEADERBOARD_ID";
	public const string leaderboard_total_pops = "YOUR_TOTAL_POPS_LEADERBOARD_ID";
}
