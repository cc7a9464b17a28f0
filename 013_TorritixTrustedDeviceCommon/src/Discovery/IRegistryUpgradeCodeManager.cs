using System;

namespace Torritix.TrustedDevice.Common.Discovery
{
    /// <summary>
    /// Determine if particular upgrade codes are installed on the system
    /// </summary>
    public interface IRegistryUpgradeCodeManager
    {
        /// <summary>
        /// Determine if the specified upgrade code is defined in the registry
        ///   based at \\HKEY_LOCAL_MACHINE\SOFTWARE\Classes\Installer\UpgradeCodes
        /// </summary>
        /// <param name="upgradeCode">The upgrade code GUID to query</param>
        /// <returns>True if that upgrade code has references in the registry</returns>
        bool UpgradeCodeIsInstalled(Guid upgradeCode);
    }
}
