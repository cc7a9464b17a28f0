using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Helpers
{
    /// <summary>
    /// An open key of the Windows registry. A value that is missing reads as the default; one of
    /// another type than asked for throws RegistryValueTypeException.
    /// </summary>
    public sealed class RegistryKeyWrapper : IRegistryKey
    {
        private readonly RegistryKey _key;

        public RegistryKeyWrapper(RegistryKey key)
        {
            _key = key ?? throw new ArgumentNullException(nameof(key));
        }

        public IRegistryKey OpenSubKey(string subkey)
        {
            var key = _key.OpenSubKey(subkey, writable: false);
            return key == null ? throw new KeyNotFoundException($@"Registry key {_key.Name}\{subkey} not found") : new RegistryKeyWrapper(key);
        }

        public IRegistryKey CreateSubKey(string subkey, RegistrySecurity accessControl = null)
        {
            return new RegistryKeyWrapper(_key.CreateSubKey(subkey, RegistryKeyPermissionCheck.ReadWriteSubTree, accessControl));
        }

        public void Close() => _key.Close();

        public T QueryValue<T>(string valueName, T deflt = default(T))
        {
            object value = _key.GetValue(valueName);
            if (value == null)
            {
                return deflt;
            }
            return value is T typed ? typed : throw new RegistryValueTypeException($"{_key.Name}\\{valueName} is {value.GetType().Name}, not {typeof(T).Name}");
        }

        public void SetValue<T>(string valueName, T value) => _key.SetValue(valueName, value);

        public IEnumerable<Tuple<string, object>> EnumValues()
        {
            return _key.GetValueNames().Select(name => Tuple.Create(name, _key.GetValue(name))).ToList();
        }

        public IEnumerable<IRegistryKey> EnumSubKeys()
        {
            return _key.GetSubKeyNames().Select(OpenSubKey).ToList();
        }

        public void Dispose() => _key.Dispose();
    }
}
