using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using System.Collections.Generic;


namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that generates the signing key for driver communications
    /// </summary>
    public class DriverInfo
    {
        /// <summary>
        /// Opened in the 64-bit registry view, so a 32-bit process still reads the native key and
        /// not the redirected one.
        /// </summary>
        private const string driverRegistryPath = @"System\CurrentControlSet\Services\dtdsel";
        private const string driverInterfaceSigningKey = "PublicKey";

        /// <summary>
        /// Constructor that makes sure you can't use the class
        /// </summary>
        protected DriverInfo()
        {

        }

        /// <summary>
        /// Gets the communication key, if it exists
        /// </summary>
        public static byte[]? CommKey
        {
            get
            {
                // Stays null when the key or value is missing, so callers must treat null as "no
                // key yet".
                byte[]? commKey = null;

                // Only KeyNotFoundException is caught; any other registry failure propagates to
                // the caller.
                try
                {
                    using (IRegistryKey regKey = Torritix.TrustedDevice.Common.Helpers.RegistryAccess.Factory.OpenKey(driverRegistryPath, Microsoft.Win32.RegistryView.Registry64))
                    {
                        commKey = regKey.QueryValue<byte[]?>(driverInterfaceSigningKey, null);
                    }
                }
                catch (KeyNotFoundException)
                {
                    // No logging available yet and should be no need since non-null is validated after
                    // caller will deal with logging if needed.
                }

                return commKey;
            }
        }
    }
}
