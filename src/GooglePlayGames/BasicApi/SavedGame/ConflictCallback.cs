/*
 * Callback type receiving a resolver plus both conflicting saves' metadata and data.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged,
            byte[] unmergedData);
}
