/*
 * Serializes and parses a 16-byte header of four uints (algorithm, mode, IV length, key length)
 * followed directly by the key bytes.
 */
using System;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// SET_METADATA_KEY ioctl structure
    /// </summary>
    public class SetMetadataKey : IDriverInterfaceObject
    {
        const int algorithmOffset = 0;                                 // DtdselAlgorithm : uint
        const int modeOffset = algorithmOffset + sizeof(uint);         // DtdselMode      : uint
        const int ivLengthOffset = modeOffset + sizeof(uint);          // DWORD           : uint
        const int keyLengthOffset = ivLengthOffset + sizeof(uint);     // DWORD           : uint
        /// <summary>
        /// The four uints end at byte 16, where the key bytes begin.
        /// </summary>
        const int setMetadataKeyStructLength = keyLengthOffset + sizeof(uint);         // uint
        public DtdselAlgorithm Algorithm { get; set; }
        public DtdselMode Mode { get; set; }
        public uint IvLength { get; set; }
        public uint KeyLength { get; set; }
        public byte[] Key { get; set; }

        public byte[] GetBytes()
        {
            // The buffer is sized by Key.Length but KeyLength bytes are copied. KeyLength must not
            // exceed Key.Length, or Array.Copy throws; if it is smaller, the trailing bytes stay
            // zero. A 32-byte key with KeyLength 32 gives a 48-byte buffer.
            byte[] buffer = new byte[setMetadataKeyStructLength + Key.Length];
            BitConverter.GetBytes((uint)Algorithm).CopyTo(buffer, 0);
            BitConverter.GetBytes((uint)Mode).CopyTo(buffer, 4);
            BitConverter.GetBytes(IvLength).CopyTo(buffer, 8);
            BitConverter.GetBytes(KeyLength).CopyTo(buffer, 12);
            Array.Copy(Key, 0, buffer, 16, KeyLength);
            return buffer;
        }

        public static SetMetadataKey FromBytes(byte[] data)
        {
            SetMetadataKey key = new SetMetadataKey();
            // Requires strictly more than 16 bytes, so a header with no key bytes is not parsed.
            if (data.Length > setMetadataKeyStructLength)
            {
                key.Algorithm = (DtdselAlgorithm)BitConverter.ToUInt32(data, 0);
                key.Mode = (DtdselMode)BitConverter.ToUInt32(data, 4);
                key.IvLength = BitConverter.ToUInt32(data, 8);
                key.KeyLength = BitConverter.ToUInt32(data, 12);
                // With 48 bytes of data and KeyLength 32 the key fits and is copied from offset
                // 16; a longer stated length leaves Key null.
                if (data.Length >= key.KeyLength + 16)
                {
                    key.Key = new byte[key.KeyLength];
                    Array.Copy(data, 16, key.Key, 0, key.KeyLength);
                }
            }
            // Returns null rather than a partly filled object whenever no key was read, so callers
            // must check for null.
            if (key.Key == null)
            {
                key = null;
            }
            return key;
        }

        public int GetBytesLength()
        {
            // Uses Key.Length, matching the buffer size GetBytes allocates.
            return setMetadataKeyStructLength + Key.Length;
        }
    }
}
