/*
 * Opens, creates and deletes registry keys, either in a given hive or without naming one, with
 * every method defaulting to the 64-bit registry view.
 */
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IRegistryKeyFactory
    {
        /// <summary>
        /// Both open overloads let subKey default to null and view to Registry64, so a call that
        /// gives only a hive, or nothing at all, still uses the 64-bit view.
        /// </summary>
        IRegistryKey OpenKey(RegistryHive hive, string subKey = null, RegistryView view = RegistryView.Registry64);

        IRegistryKey OpenKey(string subKey = null, RegistryView view = RegistryView.Registry64);

        /// <summary>
        /// subKey has no default here, so each create names a key; accessControl defaults to null.
        /// </summary>
        IRegistryKey CreateKey(RegistryHive hive, string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64);

        IRegistryKey CreateKey(string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64);

        void DeleteKey(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64);

        /// <summary>
        /// Deletes the key with all its subkeys; a missing key is no error.
        /// </summary>
        void DeleteKeyTree(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64);
    }
}
