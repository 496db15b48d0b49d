/*
 * Builds a new connector for the chosen connection mode. Hasp4GarteRixConnect.LogIN calls it on
 * every login, so each login gets fresh Hasp handles.
 */
namespace Hasp4GarteRix.Connectors
{
    static class ConnectorFactory
    {
        internal static IHasp4GarterixConnector GetNewConnector(ModeConnexion modeConnexion)
        {
            IHasp4GarterixConnector connector = null;

            switch (modeConnexion)
            {
                case ModeConnexion.Monoposte:
                    connector = new GarteRixMonoposteHlConnector();

                    break;
                case ModeConnexion.Reseaux:
                    connector = new GarteRixReseauHlConnector();

                    break;
                case ModeConnexion.AMRetain:
                    connector = new AmRetainConnector();

                    break;
                case ModeConnexion.GarteRixLDK:
                    connector = new GarteRixLdkConnector();

                    break;
                case ModeConnexion.GarteRixStudent:
                    connector = new GarteRixStudentConnector();

                    break;
            }
            // This stays null when the mode matches none of the five cases, for example an integer
            // cast to ModeConnexion.
            return connector;
        }
    }
}
