using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that holds the names and hashes of log files that exist
    /// </summary>
    public class MetadataLogFileInfo : IDriverInterfaceObject, IMetadataLogFileInfo
    {
        /// <summary>
        /// Compared case-insensitively when trimming file names.
        /// </summary>
        public const string LogFileExtension = ".dlog";

        private const int filenameLengthOffset = 0;
        private const int filenameOffsetOffset = (filenameLengthOffset + sizeof(uint));
        private const int currentHashOffsetOffset = (filenameOffsetOffset + sizeof(uint));
        private const int initialiHashOffsetOffset = (currentHashOffsetOffset + sizeof(uint));
        private const int ioctlStructSize = (initialiHashOffsetOffset + sizeof(uint));

        private string _filename = "";
        private byte[] _currentHash;
        private byte[] _intialHash;


        /// <summary>
        /// Gets the filename of the log file.
        /// </summary>
        public string FileInfoFilename
        {
            get 
            {
                // Legacy Pdlog file names included the .dlog
                if( (_filename.Length > MetadataLogFileInfo.LogFileExtension.Length) && _filename.Substring(_filename.Length - LogFileExtension.Length).Equals(LogFileExtension, StringComparison.OrdinalIgnoreCase) )
                {
                    return _filename.Substring(0, _filename.Length - LogFileExtension.Length);
                }
                else
                {
                    return _filename;
                }
            }
        }

        /// <summary>
        /// Gets the current hash of the log file.
        /// </summary>
        public byte[] CurrentHash
        {
            get
            {
                return this._currentHash;
            }
        }

        /// <summary>
        /// Gets the initial hash of the log file.
        /// </summary>
        public byte[] InitialHash
        {
            get
            {
                return this._intialHash;
            }
        }


        /// <summary>
        /// Parameterless constructor needed by FactoryObject
        /// </summary>
        public MetadataLogFileInfo()
        { }

        /// <summary>
        /// Constructor that takes the name and hashes.
        /// </summary>
        /// <param name="fileName">Log file name.</param>
        /// <param name="currentHash">Current hash.</param>
        /// <param name="initialHash">Initial hash.</param>
        public MetadataLogFileInfo(string fileName, byte[] currentHash, byte[] initialHash)
        {
            this._filename = fileName;
            this._currentHash = currentHash;
            this._intialHash = initialHash;
        }

        /// <summary>
        /// Returns the byte representation of the structure.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // The name is stored as UTF-16, so "a.dlog" takes 12 bytes.
            byte[] fname = Encoding.Unicode.GetBytes(_filename);
            byte[] data = new byte[ioctlStructSize + fname.Length + CurrentHash.Length+InitialHash.Length];
           
            BitConverter.GetBytes((uint)fname.Length).CopyTo(data, filenameLengthOffset);
            BitConverter.GetBytes((uint)ioctlStructSize).CopyTo(data, filenameOffsetOffset);
            // Each offset is absolute from the entry start; with a 12-byte name and 32-byte
            // hashes, the current hash is at 28 and the initial hash at 60.
            BitConverter.GetBytes((uint)(ioctlStructSize + fname.Length)).CopyTo(data, currentHashOffsetOffset);
            BitConverter.GetBytes((uint)(ioctlStructSize + fname.Length + _currentHash.Length)).CopyTo(data, initialiHashOffsetOffset);
           
            fname.CopyTo(data, ioctlStructSize);
            _currentHash.CopyTo(data, ioctlStructSize +fname.Length);
            _intialHash.CopyTo(data, ioctlStructSize + fname.Length + _currentHash.Length);

            return data;
        }

        /// <summary>
        /// Fills the instance of this class with the readings from the driver using the data from the IOCTL
        /// </summary>
        /// <param name="data">Byte Array</param>
        /// <param name="hashLength">Length of the hash</param>
        /// <returns></returns>
        public static MetadataLogFileInfo? FromBytes(byte[] data, uint hashLength)
        {
            MetadataLogFileInfo? l = null!;
            // Returns null when the buffer cannot hold the 16-byte header.
            if (data.Length >= ioctlStructSize)
            {
                l = new MetadataLogFileInfo();
                // The hash length comes from the caller, not from this entry.
                uint fileOffset = BitConverter.ToUInt32(data, filenameOffsetOffset);
                uint fileLength = BitConverter.ToUInt32(data, filenameLengthOffset);
                uint currentHashOffset = BitConverter.ToUInt32(data, currentHashOffsetOffset);
                uint initialHashOffset = BitConverter.ToUInt32(data, initialiHashOffsetOffset);

                // A name whose range overruns the buffer is skipped and the name stays empty.
                if ((fileOffset + fileLength) <= data.Length)
                {
                    l._filename = Encoding.Unicode.GetString(data, (int)fileOffset, (int)fileLength);
                }

                if ((currentHashOffset + hashLength) <= data.Length)
                {
                    l._currentHash = new byte[hashLength];
                    Array.Copy(data, currentHashOffset, l._currentHash, 0, hashLength);
                }

                if ((initialHashOffset + hashLength) <= data.Length)
                {
                    l._intialHash = new byte[hashLength];
                    Array.Copy(data, initialHashOffset, l._intialHash, 0, hashLength);
                }

            }

            return l;
        }
        
        public override string ToString()
        {
            return this.FileInfoFilename;
        }

        public int GetBytesLength()
        {
            // Counts the same UTF-16 bytes GetBytes writes, so ProcessLogFileInfo advances by
            // exactly one entry.
            int fnameLength = Encoding.Unicode.GetByteCount(_filename);
            // Throws if either hash was left null by a failed bounds check in FromBytes.
            return ioctlStructSize + fnameLength + this.CurrentHash.Length + this.InitialHash.Length;
        }
    }
}
