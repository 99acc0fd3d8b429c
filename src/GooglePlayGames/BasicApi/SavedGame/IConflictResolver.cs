namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Given as the first argument of ConflictCallback, together with both conflicting metadata
    /// objects.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Provides the solved meta data to the backend. The backend will then load the data associated with
        /// the saved game from the network, and provide that to the user.
        /// </summary>
        /// <param name="chosenMetadata">Chosen metadata.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }
}
