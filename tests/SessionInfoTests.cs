/*
 * xUnit tests of SessionInfo reading key-info XML. Each case wraps a keyspec fragment in the same
 * hasp_info document and checks the parsed fields, and a truncated document checks the error
 * value.
 */
using Hasp4GarteRix.Connectors;
using Xunit;

namespace Hasp4GarteRix.Tests
{
    public class SessionInfoTests
    {
        [Theory]
        [InlineData("<keycaps/><port><type>USB</type></port>", true, "127.0.0.1", EnumKeyType.Usb)]
        [InlineData("<keycaps/><port><address>192.0.2.10</address></port>", false, "192.0.2.10", EnumKeyType.Usb)]
        [InlineData("<keycaps/><serveraddress><address>keyserver</address></serveraddress>", false, "keyserver", EnumKeyType.Usb)]
        [InlineData("<keycaps><haspsl/></keycaps>", true, "127.0.0.1", EnumKeyType.SoftKey)]
        public void SessionInfo_ReadsKeyInfo(string keyspec, bool local, string ipHost, EnumKeyType keyType)
        {
            var info = new SessionInfo("<hasp_info><keyspec><hasp><haspid>123456789</haspid>" +
                                       "<nethasptype>2</nethasptype></hasp>" + keyspec + "</keyspec></hasp_info>");

            Assert.Equal("123456789", info.HaspId);
            Assert.Equal(2, info.NetHaspType);
            Assert.Equal(local, info.Local);
            Assert.Equal(ipHost, info.IpHost);
            Assert.Equal(keyType, info.KeyType);
        }

        [Fact]
        public void SessionInfo_MalformedXml_SaysError()
        {
            // Unclosed elements make the XML malformed, and the constructor reports this through
            // HaspId instead of throwing.
            Assert.Equal("Session info error", new SessionInfo("<hasp_info><keyspec>").HaspId);
        }
    }
}
