/*
 * The contract each connection mode fills: two features, a Hasp handle for each, the vendor code
 * and a memory reader.
 */
using Aladdin.HASP;

namespace Hasp4GarteRix.Connectors
{
    interface IHasp4GarterixConnector
    {
        HaspFeature MainProgramFeature { get; }
        HaspFeature DoubleRideauFeature { get; }
        Hasp MainProgramHaspObject { get; }
        Hasp DoubleRideauHaspObject { get; }
        string VendorCode { get; }
        string ReadMemory();
    }
}
