namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public collection.
        /// </summary>
        Public = 1,

        /// <summary>
        /// The social collection.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Leaderboard start.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// The top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// The player centered.
        /// </summary>
        PlayerCentered = 2,
    }

    /// <summary>
    /// Leaderboard time span.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// The Daily.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// The Weekly.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// The All time.
        /// </summary>
        AllTime = 3,
    }
}
