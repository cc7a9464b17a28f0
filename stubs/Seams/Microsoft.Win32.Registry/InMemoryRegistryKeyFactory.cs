// Stands in for the Windows registry (Microsoft.Win32.Registry) behind 013's IRegistryKeyFactory, off
// Windows: a registry held in memory, one tree per hive and view, names compared without case. As
// with the real factory, a key that does not exist is reported as KeyNotFoundException, a missing
// value reads as the default and a value of another type throws RegistryValueTypeException. Access
// control is not kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Stubs.Seams.Registry
{
    public sealed class InMemoryRegistryKeyFactory : IRegistryKeyFactory
    {
        private const RegistryHive DefaultHive = RegistryHive.LocalMachine;

        private readonly Dictionary<(RegistryHive, RegistryView), InMemoryRegistryKey> _roots = new Dictionary<(RegistryHive, RegistryView), InMemoryRegistryKey>();

        public IRegistryKey OpenKey(RegistryHive hive, string subKey = null, RegistryView view = RegistryView.Registry64)
        {
            return Root(hive, view).Find(subKey) ?? throw new KeyNotFoundException($@"Registry key {hive}\{subKey} not found");
        }

        public IRegistryKey OpenKey(string subKey = null, RegistryView view = RegistryView.Registry64) => OpenKey(DefaultHive, subKey, view);

        public IRegistryKey CreateKey(RegistryHive hive, string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64)
        {
            return Root(hive, view).CreateSubKey(subKey, accessControl);
        }

        public IRegistryKey CreateKey(string subKey, RegistrySecurity accessControl = null, RegistryView view = RegistryView.Registry64)
        {
            return CreateKey(DefaultHive, subKey, accessControl, view);
        }

        /// <summary>Like RegistryKey.DeleteSubKey: a key that still has subkeys is not deleted.</summary>
        public void DeleteKey(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64)
        {
            Root(hive, view).Delete(subKey, tree: false);
        }

        public void DeleteKeyTree(RegistryHive hive, string subKey, RegistryView view = RegistryView.Registry64)
        {
            Root(hive, view).Delete(subKey, tree: true);
        }

        private InMemoryRegistryKey Root(RegistryHive hive, RegistryView view)
        {
            lock (_roots)
            {
                if (!_roots.TryGetValue((hive, view), out var root))
                {
                    root = _roots[(hive, view)] = new InMemoryRegistryKey(hive.ToString(), _roots);
                }
                return root;
            }
        }
    }

    public sealed class InMemoryRegistryKey : IRegistryKey
    {
        private readonly object _lock;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, InMemoryRegistryKey> _subKeys = new Dictionary<string, InMemoryRegistryKey>(StringComparer.OrdinalIgnoreCase);

        internal InMemoryRegistryKey(string name, object registryLock)
        {
            Name = name;
            _lock = registryLock;
        }

        public string Name { get; }

        public IRegistryKey OpenSubKey(string subkey)
        {
            return Find(subkey) ?? throw new KeyNotFoundException($@"Registry key {Name}\{subkey} not found");
        }

        public IRegistryKey CreateSubKey(string subkey, RegistrySecurity accessControl = null)
        {
            lock (_lock)
            {
                var key = this;
                foreach (string part in Parts(subkey))
                {
                    if (!key._subKeys.TryGetValue(part, out var next))
                    {
                        next = key._subKeys[part] = new InMemoryRegistryKey(key.Name + @"\" + part, _lock);
                    }
                    key = next;
                }
                return key;
            }
        }

        public void Close()
        {
        }

        public T QueryValue<T>(string valueName, T deflt = default(T))
        {
            object value;
            lock (_lock)
            {
                if (!_values.TryGetValue(valueName ?? string.Empty, out value))
                {
                    return deflt;
                }
            }
            return value is T typed ? typed : throw new RegistryValueTypeException($@"{Name}\{valueName} is {value.GetType().Name}, not {typeof(T).Name}");
        }

        public void SetValue<T>(string valueName, T value)
        {
            lock (_lock)
            {
                _values[valueName ?? string.Empty] = value ?? throw new ArgumentNullException(nameof(value));
            }
        }

        public IEnumerable<Tuple<string, object>> EnumValues()
        {
            lock (_lock)
            {
                return _values.Select(pair => Tuple.Create(pair.Key, pair.Value)).ToList();
            }
        }

        public IEnumerable<IRegistryKey> EnumSubKeys()
        {
            lock (_lock)
            {
                return _subKeys.Values.ToList();
            }
        }

        public void Dispose()
        {
        }

        internal InMemoryRegistryKey Find(string subKey)
        {
            lock (_lock)
            {
                var key = this;
                foreach (string part in Parts(subKey))
                {
                    if (!key._subKeys.TryGetValue(part, out key))
                    {
                        return null;
                    }
                }
                return key;
            }
        }

        internal void Delete(string subKey, bool tree)
        {
            lock (_lock)
            {
                var parts = Parts(subKey);
                var parent = parts.Length == 0 ? null : Find(string.Join(@"\", parts.Take(parts.Length - 1)));
                if (parent == null || !parent._subKeys.TryGetValue(parts[parts.Length - 1], out var key))
                {
                    return;
                }
                if (!tree && key._subKeys.Count > 0)
                {
                    throw new InvalidOperationException($@"Registry key {key.Name} has subkeys");
                }
                parent._subKeys.Remove(parts[parts.Length - 1]);
            }
        }

        private static string[] Parts(string subKey)
        {
            return (subKey ?? string.Empty).Split('\\', StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
