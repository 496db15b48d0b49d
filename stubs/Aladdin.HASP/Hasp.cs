// Stand-in for the Aladdin HASP API (Sentinel/HASP licence key and its licence manager).
// It always refuses: no key is ever found, whatever the vendor code, feature or scope.
// Only the members that Hasp4GarteRix calls are here.

namespace Aladdin.HASP
{
    /// <summary>
    /// Status answered by the key
    /// </summary>
    public enum HaspStatus
    {
        /// <summary>
        /// Request done
        /// </summary>
        StatusOk,
        /// <summary>
        /// Feature has expired
        /// </summary>
        FeatureExpired,
        /// <summary>
        /// No key is present
        /// </summary>
        KeyNotFound
    }

    /// <summary>
    /// Memory file of the key
    /// </summary>
    public enum HaspFileId
    {
        /// <summary>
        /// Read-write memory
        /// </summary>
        Main,
        /// <summary>
        /// Read-only memory
        /// </summary>
        ReadOnly
    }

    /// <summary>
    /// Feature of the key to log in to
    /// </summary>
    public class HaspFeature
    {
        private HaspFeature()
        {
        }

        /// <summary>
        /// Feature given by its feature id
        /// </summary>
        public static HaspFeature FromFeature(int feature)
        {
            // The feature id is ignored. In the real API the feature object keeps it for the later
            // login.
            return new HaspFeature();
        }

        /// <summary>
        /// Feature given by its program number
        /// </summary>
        public static HaspFeature FromProgNum(int progNum)
        {
            return new HaspFeature();
        }
    }

    /// <summary>
    /// Memory file of a key; no key is present, so nothing is read
    /// </summary>
    public class HaspFile
    {
        internal HaspFile()
        {
        }

        /// <summary>
        /// Read count bytes into buffer from offset; the buffer is left as it was
        /// </summary>
        public HaspStatus Read(byte[] buffer, int offset, int count)
        {
            return HaspStatus.KeyNotFound;
        }
    }

    /// <summary>
    /// Session on a feature of the key; every login is refused
    /// </summary>
    public class Hasp
    {
        /// <summary>
        /// Format asking for the key's information
        /// </summary>
        public const string KeyInfo = "<haspformat format=\"keyinfo\"/>";

        /// <summary>
        /// Session for the given feature
        /// </summary>
        public Hasp(HaspFeature feature)
        {
        }

        /// <summary>
        /// Log in to the feature on any key
        /// </summary>
        public HaspStatus Login(string vendorCode)
        {
            // Gives KeyNotFound every time, while the real API returns StatusOk when a matching
            // key is present.
            return HaspStatus.KeyNotFound;
        }

        /// <summary>
        /// Log in to the feature on a key within scope
        /// </summary>
        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.KeyNotFound;
        }

        /// <summary>
        /// Log out from the feature
        /// </summary>
        public HaspStatus Logout()
        {
            return HaspStatus.KeyNotFound;
        }

        /// <summary>
        /// Never logged in
        /// </summary>
        public bool IsLoggedIn()
        {
            return false;
        }

        /// <summary>
        /// Memory file of the key
        /// </summary>
        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile();
        }

        /// <summary>
        /// Session information in the given format; info is left as it was
        /// </summary>
        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.KeyNotFound;
        }
    }
}
