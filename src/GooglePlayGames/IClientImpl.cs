namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// Platform specific parts of the client implementation.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Creates the platform configuration from the client configuration.
        /// </summary>
        /// <param name="clientConfig">The client configuration.</param>
        /// <returns>The platform configuration.</returns>
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        /// <summary>
        /// Creates the token client.
        /// </summary>
        /// <param name="reset">Whether to reset the existing client.</param>
        /// <returns>The token client.</returns>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Gets the stats of the current player.
        /// </summary>
        /// <param name="apiClientPtr">The native api client.</param>
        /// <param name="callback">The callback that receives the status and the stats.</param>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// Sets where popups are shown.
        /// </summary>
        /// <param name="apiClient">The native api client.</param>
        /// <param name="gravity">The popup position.</param>
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
