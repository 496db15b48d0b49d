namespace Hasp4GarteRix.Connectors
{
    /// <summary>
    /// Where to look fo the key
    /// </summary>
    public enum ScopeConnexion
    {
        /// <summary>
        /// On local and remote machine
        /// </summary>
        None,
        /// <summary>
        /// on local machine only
        /// </summary>
        LocalOnly,
        /// <summary>
        /// on remote machine only
        /// </summary>
        RemoteOnly
    }
}
