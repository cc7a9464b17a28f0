using Torritix.DordeTor.Client.Logger;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Versioning;
using System.Security.Cryptography;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public static class PortUtility
    {
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(PortUtility));

        public static int GetFreeAvailablePort()
        {
            // Upper bound is exclusive, so the start is 9012 to 12011.
            int offsetStartingPortNo = RandomNumberGenerator.GetInt32(9012, 12012);
            int offsetRange = 3000;
            int nextAvailablePortNo = 0;

            try
            {
                // Evaluate current system tcp connections. This is the same information provided
                // by the netstat command line application, just in .Net strongly-typed object
                // form.  We will look through the list, and if the port we would like to use
                // is occupied, we will look for the next free one.
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                // Lazy queries; each Contains below re-enumerates the captured snapshot arrays.
                var connections = ipGlobalProperties.GetActiveTcpConnections()
                        .Where(n => n.LocalEndPoint.Port >= offsetStartingPortNo).Select(n => n.LocalEndPoint.Port);

                var tcpListenerPorts = ipGlobalProperties.GetActiveTcpListeners()
                    .Where(n => n.Port >= offsetStartingPortNo).Select(n => n.Port);

                if (connections.Contains(offsetStartingPortNo) || tcpListenerPorts.Contains(offsetStartingPortNo))
                {
                    // Scans up to 3000 ports from the start, reaching at most 15011.
                    nextAvailablePortNo = Enumerable.Range(offsetStartingPortNo, offsetRange)
                                                    .Where(i => !connections.Contains(i))
                                                    .Where(i => !tcpListenerPorts.Contains(i))
                                                    .FirstOrDefault();
                    // FirstOrDefault gives 0 when all are busy, and then the busy start port is
                    // returned unchanged.
                    if (nextAvailablePortNo > 0)
                    {
                        offsetStartingPortNo = nextAvailablePortNo;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error("Error occured getting TCP port no. Details: " + exception.Message);
            }

            Logger.Debug("Searched free available port no: " + offsetStartingPortNo);
            // The port is free only at check time; another process may take it before binding.
            return offsetStartingPortNo;
        }
    }
}
