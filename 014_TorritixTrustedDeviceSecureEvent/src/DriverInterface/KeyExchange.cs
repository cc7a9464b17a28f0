using System;
using System.Collections.Generic;
using System.Text;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that holds the algorithm to use and key
    /// </summary>
    public class KeyExchange : IDriverInterfaceObject
    {
        private const int algorithmOffset = 0;
        private const int modeOffset = 4;
        private const int ivLengthOffset = 8;
        private const int keyLengthOffset = 12;
        /// <summary>
        /// Four uint fields: algorithm, mode, IV length and key length, with the key bytes
        /// following at offset 16.
        /// </summary>
        private const int keyExchangeStructLength = 16;

        /// <summary>
        /// Gets or sets the algorithm.
        /// </summary>
        public DtdselAlgorithm Algorithm { get; set; }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        public DtdselMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the length of the initialization vector.
        /// </summary>
        public uint IvLength { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public byte[] Key { get; set; }

        /// <summary>
        /// Gets the bytes to send to the driver.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            byte[] data = new byte[keyExchangeStructLength + this.Key.Length];
            BitConverter.GetBytes((uint)this.Algorithm).CopyTo(data, algorithmOffset);
            BitConverter.GetBytes((uint)this.Mode).CopyTo(data, modeOffset);
            BitConverter.GetBytes(this.IvLength).CopyTo(data, ivLengthOffset);
            // The key length is taken from the key array, not from any separate field.
            BitConverter.GetBytes((uint)this.Key.Length).CopyTo(data, keyLengthOffset);
            Array.Copy(this.Key, 0, data, keyExchangeStructLength, this.Key.Length);

            return data;
        }

        /// <summary>
        /// Fills the fields with the bytes from the driver.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static KeyExchange? FromBytes(byte[] data)
        {
            KeyExchange l = new KeyExchange();

            // Needs at least one byte past the 16-byte header, so a header with an empty key is
            // rejected.
            if (data.Length > keyExchangeStructLength)
            {
                l.Algorithm = (DtdselAlgorithm)BitConverter.ToUInt32(data, algorithmOffset);
                l.Mode = (DtdselMode)BitConverter.ToUInt32(data, modeOffset);
                l.IvLength = BitConverter.ToUInt32(data, ivLengthOffset);
                uint keyLength = BitConverter.ToUInt32(data, keyLengthOffset);
                // When the declared key length overruns the buffer, Key stays null and the method
                // returns null.
                if (data.Length >= (keyExchangeStructLength + keyLength))
                {
                    l.Key = new byte[keyLength];
                    Array.Copy(data, keyExchangeStructLength, l.Key, 0, keyLength);
                }
            }

            if (l.Key == null)
            {
                // A null result signals an unusable buffer; the null-forgiving operator only
                // silences the compiler.
                l = null!;
            }

            return l;
        }

        /// <summary>
        /// Gets the number of bytes to add to the device control buffer.
        /// </summary>
        /// <returns></returns>
        public int GetBytesLength()
        {
            return (keyExchangeStructLength + this.Key.Length);
        }
    }
}
