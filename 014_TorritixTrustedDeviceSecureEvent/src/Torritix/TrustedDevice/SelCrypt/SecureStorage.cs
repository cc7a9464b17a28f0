using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Interfaces;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SelCrypt.Cryptography;
using Torritix.TrustedDevice.SelCrypt.Interfaces;

namespace Torritix.TrustedDevice.SelCrypt
{
    /// <summary>
    /// Keeps named secrets in an IDataStorage, each value protected before it is stored: with DPAPI
    /// on Windows, elsewhere with AES-GCM under a random key in a file beside the store that only
    /// its owner may read.
    /// </summary>
    public class SecureStorage : ISecureStorage
    {
        private const string KeyFileExtension = ".key";
        private const int IvLength = 12;

        private readonly Log _log;
        private readonly DataProtectionScope _scope;
        private IDataStorage _storage;
        private string _openString;

        /// <param name="agent">The host; this storage needs nothing from it.</param>
        /// <param name="log">Where moves of older stores are logged; may be null.</param>
        /// <param name="currentUserScope">Protect for the current user rather than the machine (DPAPI).</param>
        public SecureStorage(IAgent agent, Log log, bool currentUserScope)
        {
            _log = log;
            _scope = currentUserScope ? DataProtectionScope.CurrentUser : DataProtectionScope.LocalMachine;
        }

        public string StorageParameterName => "SecureStorageDataStorage";

        public string StorageOpenString => "SecureStorageOpenString";

        public string RenameFileListString => "SecureStorageRenameFileList";

        /// <summary>
        /// Takes the IDataStorage and its location from the parameters. When nothing is stored at
        /// the location yet, the first older location (RenameFileListString) that holds a store is
        /// moved there first.
        /// </summary>
        public void Initialize(Dictionary<string, object> parameters)
        {
            _storage = (IDataStorage)parameters[StorageParameterName];
            _openString = (string)parameters[StorageOpenString];
            if (!File.Exists(_openString) && parameters.TryGetValue(RenameFileListString, out var oldPaths) && oldPaths != null)
            {
                foreach (var oldPath in (IEnumerable<string>)oldPaths)
                {
                    if (_storage.Move(oldPath, _openString))
                    {
                        _storage.Move(oldPath + KeyFileExtension, _openString + KeyFileExtension);
                        _log?.Info($"Moved secure storage from {oldPath} to {_openString}");
                        break;
                    }
                }
            }
            _storage.Open(_openString);
        }

        public void SaveData(string id, byte[] data) => _storage.Write(id, Protect(data));

        /// <summary>
        /// Throws KeyNotFoundException when nothing is stored under the id.
        /// </summary>
        public byte[] RetrieveData(string id) => Unprotect(_storage.Read(id));

        public void DeleteData(string id) => _storage.Delete(id);

        /// <summary>
        /// This storage makes no DCF backup copies, so there is none to delete.
        /// </summary>
        public void DeleteDcfBackup(string id) { }

        /// <summary>
        /// This storage makes no DCF backup stores, so there is none to delete.
        /// </summary>
        public void DeleteDcfBackupStore(string storageOpenString) { }

        /// <summary>
        /// A secure event log queue keeps its secret under its name.
        /// </summary>
        public void DeleteSelQueueFileStore(string queueName) => DeleteData(queueName);

        // The secure event log keeps single values only: nothing here stores lists, queues or stacks.
        public void SaveDataList(string id, List<byte[]> data) => throw new NotSupportedException();

        public List<byte[]> RetrieveDataList(string id) => throw new NotSupportedException();

        public void AppendData(string id, byte[] data) => throw new NotSupportedException();

        public void PrependData(string id, byte[] data) => throw new NotSupportedException();

        public void EnqueueData(string id, byte[] data) => throw new NotSupportedException();

        public byte[] DequeueData(string id) => throw new NotSupportedException();

        public void PushData(string id, byte[] data) => throw new NotSupportedException();

        public byte[] PopData(string id) => throw new NotSupportedException();

        public byte[] FirstData(string id) => throw new NotSupportedException();

        public byte[] LastData(string id) => throw new NotSupportedException();

        private byte[] Protect(byte[] data)
        {
            if (OperatingSystem.IsWindows())
            {
                return ProtectedData.Protect(data, null, _scope);
            }
            var iv = new byte[IvLength];
            new TorritixRandomNumberGenerator().GetBytes(iv);
            (byte[] cipherText, byte[] tag) = new TorritixAuthenticatedAesGcm().Encrypt(FileKey(), iv, data);
            return iv.Concat(cipherText).Concat(tag).ToArray();
        }

        private byte[] Unprotect(byte[] data)
        {
            if (OperatingSystem.IsWindows())
            {
                return ProtectedData.Unprotect(data, null, _scope);
            }
            var tagStart = data.Length - TorritixAuthenticatedAesGcm.TagLength;
            return new TorritixAuthenticatedAesGcm().Decrypt(FileKey(), data[..IvLength], data[IvLength..tagStart], data[tagStart..]);
        }

        /// <summary>
        /// The key file beside the store, made on first use with owner-only access.
        /// </summary>
        private byte[] FileKey()
        {
            var path = _openString + KeyFileExtension;
            if (!File.Exists(path))
            {
                var key = new byte[32];
                new TorritixRandomNumberGenerator().GetBytes(key);
                var options = new FileStreamOptions { Mode = FileMode.CreateNew, Access = FileAccess.Write, UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite };
                using (var file = new FileStream(path, options))
                {
                    file.Write(key);
                }
            }
            return File.ReadAllBytes(path);
        }

        public void Dispose()
        {
            _storage?.Dispose();
            _storage = null;
        }
    }
}
