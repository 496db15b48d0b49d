/*
 * Parses the key-info XML that Hasp4GarteRixConnect fetches with GetSessionInfo(Hasp.KeyInfo). It
 * extracts the key id, the net type, whether the key is software or USB, and where the key is
 * served from. Every read walks hasp_info/keyspec, and any failure lands in one catch that only
 * marks HaspId.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace Hasp4GarteRix.Connectors
{
    public class SessionInfo
    {
        public string HaspId { get; private set; }

        public int NetHaspType { get; private set; }

        public bool Local { get; private set; }

        public string IpHost { get; private set; }

        public EnumKeyType KeyType { get; private set; }

        public SessionInfo(string sessionInfo)
        {
            try
            {
                XDocument xDocument = XDocument.Parse(sessionInfo);
                // A haspsl element anywhere under keycaps marks a software key; otherwise the key
                // counts as USB.
                KeyType =
                    xDocument.Element("hasp_info")
                        .Element("keyspec")
                        .Element("keycaps")
                        .Descendants("haspsl").Any()
                        ? EnumKeyType.SoftKey
                        : EnumKeyType.Usb;
                HaspId = xDocument.Element("hasp_info").
                    Element("keyspec").
                    Element("hasp").
                    Element("haspid").Value;
                // Convert.ToInt32 throws on non-numeric text, which sends control to the catch
                // with NetHaspType left at 0.
                NetHaspType = Convert.ToInt32(xDocument.Element("hasp_info").
                    Element("keyspec").
                    Element("hasp").
                    Element("nethasptype").Value);
                if (xDocument.Element("hasp_info").
                    Element("keyspec").
                    Descendants("port").Any())
                {
                    if (xDocument.Element("hasp_info").
                        Element("keyspec").
                        Element("port").
                        Descendants("type").Any())
                    {
                        IpHost = "127.0.0.1";
                        Local = true;
                    }
                    else
                    {
                        IpHost = xDocument.Element("hasp_info").
                            Element("keyspec").
                            Element("port").
                            Element("address").Value;
                        Local = false;
                    }
                }
                else
                    if (xDocument.Element("hasp_info").
                        Element("keyspec").Descendants("serveraddress").Any())
                {
                    // With no port, a serveraddress element gives the remote host; with neither
                    // element, the key is taken to be local.
                    IpHost = xDocument.Element("hasp_info").
                        Element("keyspec").
                        Element("serveraddress").
                        Element("address").Value;
                    Local = false;
                }
                else
                {
                    IpHost = "127.0.0.1";
                    Local = true;
                }
            }
            catch
            {
                // Properties set before the failure keep their values and the rest stay at their
                // defaults, so IpHost may be null and Local false.
                HaspId = "Session info error";
            }
        }
    }
}
