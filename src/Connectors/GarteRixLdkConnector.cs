/*
 * Connector for LDK mode. Features 11 and 12 are created by feature number, and each gets its own
 * Hasp handle, so the main program and the double-rideau option log in and out separately.
 * ReadMemory reads the first 48 bytes of the read-only file and decodes them as ISO-8859-1, one
 * character per byte.
 */
using Aladdin.HASP;

namespace Hasp4GarteRix.Connectors
{
    class GarteRixLdkConnector : IHasp4GarterixConnector
    {
        private Hasp haspObject;
        private Hasp haspDoubleRideau;
        private static string vendorCode =
            "VENDOR_CODE_PLACEHOLDER";
        static HaspFeature feature = HaspFeature.FromFeature(11);
        static HaspFeature featureOptionDoubleRideaux = HaspFeature.FromFeature(12);

        public GarteRixLdkConnector()
        {
            haspObject = new Hasp(MainProgramFeature);
            haspDoubleRideau = new Hasp(DoubleRideauFeature);
        }

        public HaspFeature MainProgramFeature
        {
            get { return feature; }
        }

        public HaspFeature DoubleRideauFeature
        {
            get { return featureOptionDoubleRideaux; }
        }

        public Hasp MainProgramHaspObject
        {
            get { return haspObject; }
        }

        public Hasp DoubleRideauHaspObject
        {
            get { return haspDoubleRideau; }
        }

        public string VendorCode
        {
            get { return GarteRixLdkConnector.vendorCode; }
        }

        public string ReadMemory()
        {
            HaspFile hFileMemory = haspObject.GetFile(HaspFileId.ReadOnly);

            byte[] buf = new byte[48];

            HaspStatus status =
                hFileMemory.Read(buf, 0, buf.Length);

            string memory = "";
            if (status == HaspStatus.StatusOk)
            {
                memory = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(buf);
                // NUL padding becomes spaces, and Trim removes those at the ends, so "AB\0\0"
                // gives "AB". A NUL between other characters stays as a space.
                memory = memory.Replace('\0', ' ').Trim();
            }
            return memory;
        }
    }
}
