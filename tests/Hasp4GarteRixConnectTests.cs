/*
 * xUnit tests of Hasp4GarteRixConnect against the Hasp class shown, which answers KeyNotFound to
 * every login, so each test checks the refused state. AssertRefused gathers the checks shared by
 * refused logins and is used after a first LogIN and after a LogOUT followed by a new LogIN, while
 * the double rideau path is checked on its own.
 */
using Aladdin.HASP;
using Hasp4GarteRix.Connectors;
using Hasp4Garterix;
using Xunit;

namespace Hasp4GarteRix.Tests
{
    public class Hasp4GarteRixConnectTests
    {
        /// <summary>
        /// The refused state means the call returned false, status holds the name of the key's
        /// status, the requested mode is kept, customer name and expiration date are empty strings,
        /// and sessionInfos stays null.
        /// </summary>
        private static void AssertRefused(Hasp4GarteRixConnect connect, bool loggedIn, ModeConnexion mode)
        {
            Assert.False(loggedIn);
            Assert.False(connect.isLoggedIn);
            Assert.Equal(HaspStatus.KeyNotFound.ToString(), connect.status);
            Assert.Equal(mode, connect.modeDeConnexion);
            Assert.Equal("", connect.customerName);
            Assert.Equal("", connect.expirationDate);
            Assert.Null(connect.sessionInfos);
        }

        [Theory]
        [InlineData(ModeConnexion.Monoposte, ScopeConnexion.None)]
        [InlineData(ModeConnexion.Reseaux, ScopeConnexion.LocalOnly)]
        [InlineData(ModeConnexion.AMRetain, ScopeConnexion.RemoteOnly)]
        [InlineData(ModeConnexion.GarteRixLDK, ScopeConnexion.None)]
        [InlineData(ModeConnexion.GarteRixStudent, ScopeConnexion.LocalOnly)]
        public void LogIN_IsRefusedWithoutKey(ModeConnexion mode, ScopeConnexion scope)
        {
            var connect = new Hasp4GarteRixConnect();

            AssertRefused(connect, connect.LogIN(mode, scope), mode);
        }

        [Fact]
        public void LogOUT_AfterRefusedLogIN_LeavesItLoggedOut()
        {
            var connect = new Hasp4GarteRixConnect();
            connect.LogIN(ModeConnexion.Reseaux, ScopeConnexion.RemoteOnly);

            connect.LogOUT();

            Assert.False(connect.isLoggedIn);
            // The second LogIN uses another mode, so the check proves the mode comes from this
            // call and not from the first.
            AssertRefused(connect, connect.LogIN(ModeConnexion.AMRetain, ScopeConnexion.LocalOnly), ModeConnexion.AMRetain);
        }

        [Fact]
        public void TryLogInDoubleRideau_IsRefusedAndClearsStatus()
        {
            var connect = new Hasp4GarteRixConnect();
            connect.LogIN(ModeConnexion.Monoposte, ScopeConnexion.LocalOnly);

            // A refused double rideau login leaves status empty, not KeyNotFound as the main login
            // does.
            Assert.False(connect.TryLogInDoubleRideau());
            Assert.False(connect.isLoggedInDoubleRideau);
            Assert.Equal("", connect.status);

            // Logging out of a double rideau session that never opened must not throw and must
            // keep the flag false.
            connect.LogOutDoubleRideau();

            Assert.False(connect.isLoggedInDoubleRideau);
        }
    }
}
