/*
 * Enumerates whether saved-game reads may use the cache or need the network.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{

    public enum DataSource
    {
        ReadCacheOrNetwork, ReadNetworkOnly
    }
}
