/*
 * Connects to the protection key in AMRetain mode. One Hasp handle on feature 2 serves as both the
 * main-program handle and the double-rideau handle. ReadMemory reads the key's read-only file and
 * returns the customer text for Hasp4GarteRixConnect to parse.
 */
using Aladdin.HASP;

namespace Hasp4GarteRix.Connectors
{
    class AmRetainConnector : IHasp4GarterixConnector
    {
        private readonly Hasp _haspAmRetain;
        private const string VendorCodeAmRetain =
            "VENDOR_CODE_PLACEHOLDER";

        static readonly HaspFeature FeatureAmRetain = HaspFeature.FromFeature(2);

        public AmRetainConnector()
        {
            _haspAmRetain = new Hasp(MainProgramFeature);
        }

        public HaspFeature MainProgramFeature
        {
            get { return FeatureAmRetain; }
        }

        /// <summary>
        /// This returns the same feature as the main program, and DoubleRideauHaspObject returns
        /// the same handle, so a login or logout through either property affects both.
        /// </summary>
        public HaspFeature DoubleRideauFeature
        {
            get { return FeatureAmRetain; }
        }

        public Hasp MainProgramHaspObject
        {
            get { return _haspAmRetain; }
        }

        public Hasp DoubleRideauHaspObject
        {
            get { return _haspAmRetain; }
        }

        public string VendorCode
        {
            get { return VendorCodeAmRetain; }
        }

        public string ReadMemory()
        {
            HaspFile hFileMemory = _haspAmRetain.GetFile(HaspFileId.ReadOnly);

            byte[] buf = new byte[48];

            HaspStatus status =
                hFileMemory.Read(buf, 0, buf.Length);

            string memory = "";
            // For any status other than StatusOk the result is an empty string, which the caller's
            // split on ';' turns into an empty customer name.
            if (status == HaspStatus.StatusOk)
            {
                memory = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(buf);
                memory = memory.Replace('\0', ' ').Trim();
            }
            return memory;
        }
    }
}
