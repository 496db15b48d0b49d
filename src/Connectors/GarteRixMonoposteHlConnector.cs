/*
 * Connector for single-workstation mode. The main program and the double-rideau option use program
 * numbers 15 and 16 (FromProgNum, not FromFeature), each with its own Hasp handle. ReadMemory
 * reads the key's main data file rather than the read-only one, decodes 48 bytes as ISO-8859-1,
 * and returns the trimmed text, or an empty string on a failing status.
 */
using Aladdin.HASP;

namespace Hasp4GarteRix.Connectors
{
    class GarteRixMonoposteHlConnector : IHasp4GarterixConnector
    {
        private readonly Hasp _haspObject;
        private readonly Hasp _haspDoubleRideau;
        private const string VendorCodeHl =
            "VENDOR_CODE_PLACEHOLDER";

        static readonly HaspFeature Feature = HaspFeature.FromProgNum(15);
        static readonly HaspFeature FeatureOptionDoubleRideaux = HaspFeature.FromProgNum(16);

        public GarteRixMonoposteHlConnector()
        {
            _haspObject = new Hasp(MainProgramFeature);
            _haspDoubleRideau = new Hasp(DoubleRideauFeature);
        }

        public HaspFeature MainProgramFeature
        {
            get { return Feature; }
        }

        public HaspFeature DoubleRideauFeature
        {
            get { return FeatureOptionDoubleRideaux; }
        }

        public Hasp MainProgramHaspObject
        {
            get { return _haspObject; }
        }

        public Hasp DoubleRideauHaspObject
        {
            get { return _haspDoubleRideau; }
        }

        public string VendorCode
        {
            get { return VendorCodeHl; }
        }

        public string ReadMemory()
        {
            // Main is the read/write data file, unlike the read-only file that the LDK, Student
            // and AMRetain connectors read.
            HaspFile hFileMemory = _haspObject.GetFile(HaspFileId.Main);

            byte[] buf = new byte[48];

            HaspStatus status =
                hFileMemory.Read(buf, 0, buf.Length);

            string memory = "";
            if (status == HaspStatus.StatusOk)
            {
                memory = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(buf);
                memory = memory.Replace('\0', ' ').Trim();
            }
            return memory;
        }
    }
}
