namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Types of data sources usable by the plugin.
    /// </summary>
	public enum DataSource
	{
	    /// <summary>
        /// Read the from the cache, or from the network if the cached version is stale.
        /// </summary>
		ReadCacheOrNetwork = 0,
	    /// <summary>
        /// Only use the network as the data source. No fall back will be made if the
        /// network is unavailable.
        /// </summary>
		ReadNetworkOnly
	}
}
