/*
 * Wraps a registry key with subkey open and create, typed value reads with a fallback default,
 * typed writes, and enumeration of values as name-object pairs and of subkeys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IRegistryKey : IDisposable
    {
        IRegistryKey OpenSubKey(string subkey);

        IRegistryKey CreateSubKey(string subkey, RegistrySecurity accessControl = null);

        void Close();

        T QueryValue<T>(string valueName, T deflt = default(T));

        void SetValue<T>(string valueName, T value);

        IEnumerable<Tuple<string, object>> EnumValues();

        IEnumerable<IRegistryKey> EnumSubKeys();
    }
}
