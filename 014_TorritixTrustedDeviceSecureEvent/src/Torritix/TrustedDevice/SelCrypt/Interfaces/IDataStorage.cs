using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.SelCrypt.Interfaces
{
    /// <summary>
    /// A store of named byte values and lists, opened from a location string, under secure storage.
    /// </summary>
    public interface IDataStorage : IDisposable
    {
        void Open(string openString);

        /// <summary>
        /// Opens the store empty, discarding what the location held.
        /// </summary>
        void OpenDestroy(string openString);

        void Close();

        /// <summary>
        /// Throws KeyNotFoundException when the id is not stored.
        /// </summary>
        byte[] Read(string id);

        List<byte[]> ReadList(string id);

        void Write(string id, byte[] data);

        void WriteList(string id, List<byte[]> data);

        void Delete(string id);

        /// <summary>
        /// Moves a store file; false when there was nothing to move.
        /// </summary>
        bool Move(string currentFilePath, string newFilePath);
    }
}
