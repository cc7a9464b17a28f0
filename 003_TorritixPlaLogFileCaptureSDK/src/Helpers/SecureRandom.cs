using System;
using System.Security.Cryptography;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    /// <summary>
    /// Serves ints from a 1024 byte buffer of cryptographic random bytes, refilled once all 256
    /// four-byte slots are used.
    /// </summary>
    public class SecureRandom : IDisposable
    {
        #region Private Fields

        private const int BUFFERSIZE = 1024;               // 1K
        private byte[] randomBuffer;                       // each new byte[] is filled with zeros
        private int bufferOffset;
        private RNGCryptoServiceProvider rngCryptoServiceProvider;

        #endregion

        #region Constructor
        public SecureRandom()
        {
            randomBuffer = new byte[BUFFERSIZE];
            rngCryptoServiceProvider = new RNGCryptoServiceProvider();
            // initialize the refresh point; otherwise, we'd return 1K of '\0' on first call to Next().
            bufferOffset = randomBuffer.Length;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a random value greater than or equal to 0, less than or equal to int.MaxValue
        /// </summary>
        /// <returns></returns>
        public int Next()
        {
            if (bufferOffset >= randomBuffer.Length)
            {
                FillBuffer();
            }
            // Masking the sign bit gives 0 to int.MaxValue; 1024 is a multiple of 4, so a read
            // never runs past the buffer end.
            int val = BitConverter.ToInt32(randomBuffer, bufferOffset) & int.MaxValue;
            bufferOffset += 4; // sizeof(int)
            return val;
        }

        /// <summary>
        /// Gets a random value less than maxValue.
        /// </summary>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public int Next(int maxValue)
        {
            // Uses modulo, so maxValue must be positive; zero throws DivideByZeroException.
            return Next() % maxValue;
        }

        /// <summary>
        /// Gets a random value greater than or equal to minValue, less than maxValue.
        /// </summary>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public int Next(int minValue, int maxValue)
        {
            if (maxValue < minValue)
            {
                throw new ArgumentOutOfRangeException("maxValue must be greater than or equal to minValue");
            }
            // The subtraction can overflow when the bounds are far apart, e.g. int.MinValue to
            // int.MaxValue.
            int range = maxValue - minValue;
            if (range == 0)
            {
                return minValue;
            }
            return minValue + Next(range);
        }

        /// <summary>
        /// Gets a random value greater than or equal to 0 and less than or equal to 1.0.
        /// </summary>
        /// <returns></returns>
        public double NextDouble()
        {
            int val = Next();
            // Dividing by int.MaxValue makes 1.0 reachable when Next returns int.MaxValue.
            return val / (double)int.MaxValue;
        }

        private void FillBuffer()
        {
            rngCryptoServiceProvider.GetBytes(randomBuffer);
            bufferOffset = 0;
        }

        private void GetBytes(byte[] buff)
        {
            rngCryptoServiceProvider.GetBytes(buff);
        }

        ///Implements the System.IDisposable.
        public void Dispose()
        {
            rngCryptoServiceProvider.Dispose();
        }

        #endregion
    }
}
