namespace Hasp4GarteRix.Connectors
{
    /// <summary>
    /// Mode de connexion à utiliser
    /// </summary>
    public enum ModeConnexion
    {
        /// <summary>
        /// Mode Monoposte
        /// </summary>
        Monoposte,
        /// <summary>
        /// Mode Réseaux
        /// </summary>
        Reseaux,
        /// <summary>
        /// Mode AmRetain
        /// </summary>
        AMRetain,
        /// <summary>
        /// Mode GarteRixTik Ldk
        /// </summary>
        GarteRixLDK,
        /// <summary>
        /// Mode Student
        /// </summary>
        GarteRixStudent
    }
}
