// Stand-in for the Google Play Games plugin (not its code): the types that IClientImpl and
// TokenClient name, as declarations; nothing calls them.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
    }

    public enum CommonStatusCodes
    {
        Success = 0,
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.OurUtils
{
}
