/*
 * Read source choice; ReadCacheOrNetwork is 0 and therefore the default value.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1,
    }
}
