/*
 * Internal platform hooks: build a platform configuration from client settings, create a
 * TokenClient, fetch player stats, and set popup gravity.
 */
using System;

namespace GooglePlayGames {
    /// <summary>
    /// Internal-only Google Play Game Services client interface.
    /// </summary>
    internal interface IClientImpl {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(BasicApi.PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
        /// <summary>
        /// Stats come back through the callback, paired with a CommonStatusCodes value, not as a
        /// return value.
        /// </summary>
        void GetPlayerStats(
            IntPtr apiClientPtr, Action<BasicApi.CommonStatusCodes, BasicApi.PlayerStats> callback);
        void SetGravityForPopups(IntPtr apiClient, BasicApi.Gravity gravity);
    }
}
