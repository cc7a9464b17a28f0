using System;
using System.IO;

namespace Torritix.TrustedDevice.SecureEventLog.Constants
{
    /// <summary>
    /// Where the secure event log keeps its data when the LogManager is given no other place.
    /// </summary>
    public static class SecureLogConfig
    {
        /// <summary>
        /// The Torritix folder under ProgramData.
        /// </summary>
        public static string TorritixDataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix");

        /// <summary>
        /// The folder that holds one folder for each log.
        /// </summary>
        public static string EventLogFolder => Path.Combine(TorritixDataFolder, "TrustedDevice", "EventQueues");
    }
}
