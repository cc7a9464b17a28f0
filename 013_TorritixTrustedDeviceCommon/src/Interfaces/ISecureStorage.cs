/*
 * Disposable id-keyed byte storage, set up from a parameter dictionary, that saves, retrieves or
 * deletes blobs, or treats an id as a list, queue or stack.
 */
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecureStorage : IDisposable
    {
        /// <summary>
        /// Takes untyped values, so keys and value types must match what the implementation reads.
        /// </summary>
        void Initialize(Dictionary<string, object> parameters);
        void SaveData(string id, byte[] data);
        byte[] RetrieveData(string id);
        void DeleteData(string id);
        void DeleteDcfBackup(string id);
        void DeleteDcfBackupStore(string storageOpenString);
        void DeleteSelQueueFileStore(string queueName);
        void SaveDataList(string id, List<byte[]> data);
        List<byte[]> RetrieveDataList(string id);
        void AppendData(string id, byte[] data);
        void PrependData(string id, byte[] data);
        void EnqueueData(string id, byte[] data);
        byte[] DequeueData(string id);
        void PushData(string id, byte[] data);
        byte[] PopData(string id);
        byte[] FirstData(string id);
        byte[] LastData(string id);
        string StorageParameterName { get; }
        string StorageOpenString { get; }
        string RenameFileListString { get; }
    }
}
