using System.Collections.Generic;
using System.Security.AccessControl;
using Microsoft.Win32;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Helpers
{
    /// <summary>
    /// Opens, creates and deletes keys of the Windows registry. The overloads without a hive use
    /// HKEY_LOCAL_MACHINE. An opened key is read-only, a created one writable; a key that does not
    /// exist is reported as KeyNotFoundException.
    /// </summary>
    public class RegistryKeyFactory : IRegistryKeyFactory
    {
        private const RegistryHive DefaultHive = RegistryHive.LocalMachine;

        public IRegistryKey OpenKey(RegistryHive hive, string subKey = null, RegistryView view = RegistryView.Registry64)
        {
            var baseKey = RegistryKey.OpenBaseKey(hive, view);
            if (string.IsNullOrEmpty(subKey))
            {
                return new RegistryKeyWrapper(baseKey);
            }
            using (baseKey)
            {
                var key = baseKey.OpenSubKey(subKey, writable: false);
                return key == null
                    ? throw new KeyNotFoundException($@"Registry key {hive}\{subKey} not found")
                    : new RegistryKeyWrapper(key);
            }
        }

        public IRegistryKey OpenKey(string subKey = null, RegistryView view = RegistryView.Registry64)
        {
            return OpenKey(DefaultHive, subKey, view);
        }

        public IRegistryKey CreateKey(RegistryHive hive, string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                return new RegistryKeyWrapper(baseKey.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree, accessControl));
            }
        }

        public IRegistryKey CreateKey(string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64)
        {
            return CreateKey(DefaultHive, subKey, accessControl, view);
        }

        public void DeleteKey(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                baseKey.DeleteSubKey(subKey, throwOnMissingSubKey: false);
            }
        }

        public void DeleteKeyTree(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64)
        {
            using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
            {
                baseKey.DeleteSubKeyTree(subKey, throwOnMissingSubKey: false);
            }
        }
    }
}
