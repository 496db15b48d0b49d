/*
 * The kind of key that SessionInfo reports: a physical USB key or a software key.
 */
namespace Hasp4GarteRix.Connectors
{
    public enum EnumKeyType
    {
        Usb,

        SoftKey
    }
}
