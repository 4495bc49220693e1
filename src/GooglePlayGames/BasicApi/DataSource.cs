namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where data will be loaded from. The default should always be ReadCacheOrNetwork to give the
    /// best user experience with the least power usage.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Load from the cache if the data is there and not stale. Otherwise, load it from the
        /// network.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Always fetch the data from the network. Ignore the cache. This is useful for cases where
        /// the data is guaranteed to be stale (i.e. you know there is new data on the server).
        /// </summary>
        ReadNetworkOnly
    }
}
