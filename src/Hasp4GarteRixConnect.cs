using System;
using System.Linq;
using Aladdin.HASP;
using Hasp4GarteRix.Connectors;

namespace Hasp4Garterix
{
    /// <summary>
    /// Composant de logiciel de protection pour GarteRixTik
    /// </summary>
    public class Hasp4GarteRixConnect
    {
        /// <summary>
        /// Stays null until the first LogIN; each LogIN replaces it with a new connector.
        /// </summary>
        private IHasp4GarterixConnector _hasp4GarterixConnector;
        private DateTime _expirationDate;
        private ScopeConnexion _scope;

        /// <summary>
        /// get information about login
        /// </summary>
        public bool isLoggedIn
        {
            get;
            private set;
        }

        /// <summary>
        /// get information about login for option double rideau
        /// </summary>
        public bool isLoggedInDoubleRideau
        {
            get;
            private set;
        }

        /// <summary>
        /// return status of login/logout
        /// </summary>
        public string status
        {
            get;
            private set;
        }

        /// <summary>
        /// get the customer name
        /// </summary>
        public string customerName
        {
            get;
            private set;
        }

        /// <summary>
        /// get the connection mode
        /// </summary>
        public ModeConnexion modeDeConnexion
        {
            get;
            private set;
        }

        /// <summary>
        /// get info session
        /// </summary>
        public SessionInfo sessionInfos
        {
            get;
            private set;
        }

        /// <summary>
        /// return the expiration date of the key
        /// </summary>
        public string expirationDate
        {
            get
            {
                // Year 2030 or later is the "no expiry" value set by LogIN and gives an empty
                // string. Otherwise this gives a year-month text, e.g. March 2027 shows as "March
                // 2027" under en-US.
                if (_expirationDate.Year < 2030)
                {
                    return _expirationDate.ToString("y",
                                                     System.Globalization.CultureInfo.CurrentCulture);
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// logout from the double rideau option feature
        /// </summary>
        public void LogOutDoubleRideau()
        {
            // Can be called before LogIN. Hasp exceptions are swallowed, so the flag is always
            // cleared.
            if (_hasp4GarterixConnector != null)
                try
                {
                    if (_hasp4GarterixConnector.DoubleRideauHaspObject.IsLoggedIn())
                    {
                        _hasp4GarterixConnector.DoubleRideauHaspObject.Logout();
                    }
                }
                catch
                {
                }
            isLoggedInDoubleRideau = false;
        }

        /// <summary>
        /// login to the double rideau option feature
        /// </summary>
        /// <returns>logged in</returns>
        public bool TryLogInDoubleRideau()
        {
            // Uses the connector and scope from the last LogIN. On failure status is cleared
            // again, so a failed option login does not look like a main-login error.
            LogFeature(_hasp4GarterixConnector.DoubleRideauHaspObject, _hasp4GarterixConnector.VendorCode, _scope);
            if (status == "")
            {
                isLoggedInDoubleRideau = true;
            }
            else
            {
                isLoggedInDoubleRideau = false;
                status = "";
            }
            return isLoggedInDoubleRideau;
        }

        /// <summary>
        /// login to the main program feature
        /// </summary>
        /// <param name="modeConnexion">connexion mode to use</param>
        /// <param name="scope">specify where to look for the key</param>
        /// <returns>logged in or fail</returns>
        public bool LogIN(ModeConnexion modeConnexion, ScopeConnexion scope)
        {
            // Releases the old connector's sessions before the connector is replaced.
            if (isLoggedIn)
            {
                LogOUT();
            }
            _scope = scope;
            // This is the "no expiry" value; ReadMemory replaces it only when the memory holds
            // three fields.
            _expirationDate = new DateTime(2030, 12, 31);
            customerName = "";
            isLoggedInDoubleRideau = false;
            status = "";
            modeDeConnexion = modeConnexion;

            _hasp4GarterixConnector = ConnectorFactory.GetNewConnector(modeConnexion);

            // login for main program feature
            LogFeature(_hasp4GarterixConnector.MainProgramHaspObject, _hasp4GarterixConnector.VendorCode, scope);

            if (status == "")
            {
                // set logged in main program feature
                isLoggedIn = true;

                // lecture du nom du client et de la date d'expiration dans
                // la memoire de la protection
                ReadMemory();

                // verif de validite
                DateTime expirationDate = DateTime.Now;
                // The key expires only once its whole month is over. A key dated 03/2027 still
                // logs in during March 2027 and fails from April 2027.
                if ((expirationDate.Year == _expirationDate.Year &&
                     expirationDate.Month > _expirationDate.Month) ||
                    expirationDate.Year > _expirationDate.Year)
                {
                    // Session info is read while the main session is still open, before LogOUT
                    // closes it.
                    InitSessionInfo();
                    // LogOUT clears isLoggedIn, and status is set after it so the expiry reason is
                    // kept.
                    LogOUT();
                    status = HaspStatus.FeatureExpired.ToString();
                }

                // logout from double Rideau feature if main feature and licence ok
                if (status == "")
                {
                    // LogIN never leaves the option logged in; TryLogInDoubleRideau opens it
                    // separately.
                    if (_hasp4GarterixConnector.DoubleRideauHaspObject.IsLoggedIn())
                    {
                        LogOutDoubleRideau();
                    }
                }
                else
                {
                    isLoggedIn = false;
                }
            }
            else
            {
                // logged in main program feature fail
                isLoggedIn = false;
            }

            if (isLoggedIn)
            {
                InitSessionInfo();
            }
            return isLoggedIn;
        }

        /// <summary>
        /// Sets status to "" on success or to the HaspStatus name on failure; callers test status
        /// == "" instead of a return value. LocalOnly searches only localhost, RemoteOnly excludes
        /// it with "~localhost", and None passes no scope.
        /// </summary>
        private void LogFeature(Hasp hasp, string vendorCode, ScopeConnexion scopeConnexion)
        {
            HaspStatus status;
            switch (scopeConnexion)
            {
                case ScopeConnexion.LocalOnly:
                    const string scopeXmlLocalOnly =
                        "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope>    <license_manager hostname=\"localhost\" /></haspscope>";
                    status = hasp.Login(vendorCode, scopeXmlLocalOnly);
                    break;

                case ScopeConnexion.RemoteOnly:
                    const string scopeXmlRemoteOnly =
                        "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><haspscope>    <license_manager hostname=\"~localhost\" /></haspscope>";
                    status = hasp.Login(vendorCode, scopeXmlRemoteOnly);
                    break;

                default:
                    status = hasp.Login(vendorCode);
                    break;
            }

            if (status != HaspStatus.StatusOk)
            {
                this.status = status.ToString();
                return;
            }

            this.status = "";
        }

        /// <summary>
        /// LogOut from the main program feature
        /// </summary>
        public void LogOUT()
        {
            // Does nothing unless isLoggedIn is set. Hasp exceptions are ignored so the flag still
            // ends false. isLoggedInDoubleRideau is not reset here.
            if (isLoggedIn)
            {
                // set not logged in
                isLoggedIn = false;

                // LogOut Aladdin
                try
                {
                    if (_hasp4GarterixConnector.MainProgramHaspObject.IsLoggedIn())
                    {
                        _hasp4GarterixConnector.MainProgramHaspObject.Logout();
                    }
                }
                catch
                {
                }

                // LogOut Aladdin option Double Rideau (just for safe)
                try
                {
                    if (_hasp4GarterixConnector.DoubleRideauHaspObject.IsLoggedIn())
                    {
                        _hasp4GarterixConnector.DoubleRideauHaspObject.Logout();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The memory holds up to three semicolon-separated fields: a name, a second name part and
        /// an MMYY expiry. For example "ABC;Lyon;0327" gives customerName "ABC Lyon" and an expiry
        /// of 1 March 2027. Four or more fields leave customerName empty.
        /// </summary>
        private void ReadMemory()
        {
            string memory =
                _hasp4GarterixConnector.ReadMemory();
            string[] split = memory.Substring(0, memory.Length).Split(';');
            switch (split.Length)
            {
                case 1:
                    customerName = split[0].Replace('\0', ' ').Trim();
                    break;
                case 2:
                    customerName = split[0].Replace('\0', ' ').Trim() +
                                   " " + split[1].Replace('\0', ' ').Trim();
                    break;
                case 3:
                    customerName = split[0].Replace('\0', ' ').Trim() +
                                   " " + split[1].Replace('\0', ' ').Trim();
                    // The third field needs at least four digits, and a month outside 1–12 makes
                    // the DateTime constructor throw.
                    int month = Convert.ToInt32(split[2].Substring(0, 2));
                    int year = 2000 + Convert.ToInt32(split[2].Substring(2, 2));
                    _expirationDate = new DateTime(year, month, 01);
                    break;
            }
        }

        /// <summary>
        /// When no info comes back, the previous sessionInfos is kept.
        /// </summary>
        private void InitSessionInfo()
        {
            string info = null;
            _hasp4GarterixConnector.MainProgramHaspObject.GetSessionInfo(Hasp.KeyInfo, ref info);
            if (info != null)
            {
                sessionInfos = new SessionInfo(info);
            }
        }
    }
}
