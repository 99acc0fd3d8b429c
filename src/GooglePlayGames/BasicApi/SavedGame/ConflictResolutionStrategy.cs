namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>Resolution strategy for resolving conflicts.</summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Values are implicit, 0 to 2, so reordering the members changes their numbers.
        /// </summary>
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
    }
}
