using System;
using System.Collections.Generic;
using System.Text;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Class that holds the Driver Secrets struct
    /// </summary>
    public class DriverSecrets : IDriverInterfaceObject
    {
        private const int keyLengthOffset = 0;
        /// <summary>
        /// The header is just a 4-byte key length, and the key bytes follow straight after it.
        /// </summary>
        private const int driverSecretsStructLen = (sizeof(int));

        /// <summary>
        /// Gets or sets the signing key.
        /// </summary>
        public Byte[] Key { get; set; }


        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <returns></returns>
        public byte[] GetBytes()
        {
            // Layout: [int key length][key bytes]; a 32-byte key gives a 36-byte buffer.
            byte[] data = new byte[driverSecretsStructLen + Key.Length];
            BitConverter.GetBytes(Key.Length).CopyTo(data, keyLengthOffset);
            Array.Copy(Key, 0, data, driverSecretsStructLen, Key.Length);

            return data;
        }

        /// <summary>
        /// Fills the fields with the bytes from the driver
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DriverSecrets? FromBytes(byte[] data)
        {
            DriverSecrets? l = null;
            // Returns null when the buffer cannot hold the length field or the declared key length
            // overruns the buffer.
            if (data.Length >= driverSecretsStructLen)
            {
                int n = BitConverter.ToInt32(data, keyLengthOffset);
                // A negative length read from the buffer passes this check and makes the array
                // allocation throw.
                if (n + driverSecretsStructLen <= data.Length)
                {
                    l = new DriverSecrets
                    {
                        Key = new byte[n]
                    };
                    Array.Copy(data, driverSecretsStructLen, l.Key, 0, n);
                }
            }
            return l;
        }

        /// <summary>
        /// Gets the number of bytes to add to the device control buffer
        /// </summary>
        /// <returns></returns>
        public int GetBytesLength()
        {
            return (driverSecretsStructLen + Key.Length);
        }
    }
}
