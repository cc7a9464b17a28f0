using System;
using System.Collections.Generic;
using System.Text;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that represents the log file hash information from the driver
    /// </summary>
    public class LogFileInfo : IDriverInterfaceObject
    {
        private const int recordLengthOffset = 0;
        private const int hashLengthOffsetOffset = (recordLengthOffset + sizeof(uint));
        private const int currentHashOffsetOffset = (hashLengthOffsetOffset + sizeof(uint));
        private const int initialiHashOffsetOffset = (currentHashOffsetOffset + sizeof(uint));
        /// <summary>
        /// Four uint fields, so the hashes start at offset 16.
        /// </summary>
        private const int ioctlStructSize = (initialiHashOffsetOffset + sizeof(uint));
        private byte[] _currentHash;
        private byte[] _intialHash;
        private uint _recordLength;

        /// <summary>
        /// Gets the current hash of the log file from the driver
        /// </summary>
        public byte[] CurrentHash
        {
            get
            {
                return this._currentHash;
            }
        }

        /// <summary>
        /// Gets the initial hash written in the log file from the driver
        /// </summary>
        public byte[] InitialHash
        {
            get
            {
                return this._intialHash;
            }
        }


        /// <summary>
        /// Gets the record length of the log file from the driver
        /// </summary>
        public uint RecordLength
        {
            get
            {
                return this._recordLength;
            }
        }


        /// <summary>
        /// Default constructor used by the Factory
        /// </summary>
        public LogFileInfo()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="recordLength">Event Record Length</param>
        /// <param name="currentHash">Current Hash</param>
        /// <param name="initialHash">Initial Hash</param>
        public LogFileInfo(uint recordLength, byte[] currentHash, byte[] initialHash)
        {
            this._recordLength = recordLength;
            this._currentHash = currentHash;
            this._intialHash = initialHash;
        }

        /// <summary>
        /// Fills the struct fields from a give set of bytes
        /// </summary>
        /// <param name="data">Bytes</param>
        /// <param name="offset">Offset</param>
        /// <param name="length">Length of data</param>
        /// <returns></returns>
        public static LogFileInfo FromBytes(byte[] data, int offset, int length)
        {
            LogFileInfo l = new LogFileInfo();
            l._recordLength = BitConverter.ToUInt32(data, offset + recordLengthOffset);
            uint hashLength = BitConverter.ToUInt32(data, offset + hashLengthOffsetOffset);
            uint currentHashOffset = BitConverter.ToUInt32(data, offset + currentHashOffsetOffset);
            uint initialHashOffset = BitConverter.ToUInt32(data, offset + initialiHashOffsetOffset);

            // A hash whose range overruns the buffer is skipped and its property stays null.
            if ((currentHashOffset + hashLength) <= length)
            {
                l._currentHash = new byte[hashLength];
                Array.Copy(data, offset + currentHashOffset, l._currentHash, 0, hashLength);
            }

            if ((initialHashOffset + hashLength) <= length)
            {
                l._intialHash = new byte[hashLength];
                Array.Copy(data, offset + initialHashOffset, l._intialHash, 0, hashLength);
            }

            return l;
        }

        /// <summary>
        /// Parses the whole array from offset zero.
        /// </summary>
        public static LogFileInfo FromBytes(byte[] data)
        {
            return LogFileInfo.FromBytes(data, 0, data.Length);
        }

        /// <summary>
        /// Returns the byte representation of this struct
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // Layout: 16-byte header, current hash, then initial hash; two 32-byte hashes give 80
            // bytes.
            byte[] data = new byte[ioctlStructSize + CurrentHash.Length + InitialHash.Length];
            BitConverter.GetBytes(this._recordLength).CopyTo(data, recordLengthOffset);
            // One hash length is written for both hashes, so the initial hash must be as long as
            // the current one.
            BitConverter.GetBytes(_currentHash.Length).CopyTo(data, hashLengthOffsetOffset);
            BitConverter.GetBytes(ioctlStructSize).CopyTo(data, currentHashOffsetOffset);
            BitConverter.GetBytes(ioctlStructSize + _currentHash.Length).CopyTo(data, initialiHashOffsetOffset);

            _currentHash.CopyTo(data, ioctlStructSize);
            _intialHash.CopyTo(data, ioctlStructSize + _currentHash.Length);

            return data;
        }

        public int GetBytesLength()
        {
            // Must stay equal to the length of GetBytes output, since callers use it to size
            // buffers.
            return ioctlStructSize + CurrentHash.Length + InitialHash.Length;
        }
    }
}
