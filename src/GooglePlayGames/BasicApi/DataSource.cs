namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache or hit the network if the cache is stale.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Always hit the network.
        /// </summary>
        ReadNetworkOnly,
    }
}
