namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A timespan that the leaderboard data is shown for.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Show scores for the current day.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Show scores from the past week.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Show all time scores.
        /// </summary>
        AllTime = 3
    }

    /// <summary>
    /// The collection (either social or public).
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The social collection is the one with scores representing the
        /// logged in player and their friends. This is the default collection
        /// shown in the Play Games Leaderboard UI.
        /// </summary>
        Social = 2,

        /// <summary>
        /// The global leaderboard.
        /// </summary>
        Public = 1,
    }

    /// <summary>
    /// Where the starting rank should be relative to.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start the results with the top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start the results with what is nearby to the player.
        /// </summary>
        PlayerCentered = 2,
    }
}
