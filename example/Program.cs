/*
 * Command-line example that turns its first two arguments into a connection mode and scope, logs
 * in through Hasp4GarteRixConnect and prints the resulting state. It then tries the double rideau
 * login, closes it and logs out. When a third argument is given, it reads that file's text as key
 * information and prints its fields.
 */
using System;
using System.IO;
using Hasp4GarteRix.Connectors;
using Hasp4Garterix;

namespace Hasp4GarteRix.Example
{
    /// <summary>
    /// Logs in to the key, to its double rideau option, and reads a key-info XML file
    /// usage: &lt;ModeConnexion&gt; &lt;ScopeConnexion&gt; [key-info.xml]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // Enum.Parse is case-sensitive and throws on an unknown name, and a missing argument
            // throws before any login is tried.
            var mode = (ModeConnexion)Enum.Parse(typeof(ModeConnexion), args[0]);
            var scope = (ScopeConnexion)Enum.Parse(typeof(ScopeConnexion), args[1]);

            var connect = new Hasp4GarteRixConnect();
            connect.LogIN(mode, scope);
            Console.WriteLine("isLoggedIn: " + connect.isLoggedIn);
            Console.WriteLine("status: " + connect.status);
            Console.WriteLine("customerName: " + connect.customerName);
            Console.WriteLine("expirationDate: " + connect.expirationDate);
            Console.WriteLine("modeDeConnexion: " + connect.modeDeConnexion);

            Console.WriteLine("TryLogInDoubleRideau: " + connect.TryLogInDoubleRideau());
            connect.LogOutDoubleRideau();
            connect.LogOUT();

            // The key-info file is optional, and its text is handed whole to SessionInfo, apart
            // from the login above.
            if (args.Length > 2)
            {
                var sessionInfo = new SessionInfo(File.ReadAllText(args[2]));
                Console.WriteLine("HaspId: " + sessionInfo.HaspId);
                Console.WriteLine("NetHaspType: " + sessionInfo.NetHaspType);
                Console.WriteLine("Local: " + sessionInfo.Local);
                Console.WriteLine("IpHost: " + sessionInfo.IpHost);
                Console.WriteLine("KeyType: " + sessionInfo.KeyType);
            }
        }
    }
}
