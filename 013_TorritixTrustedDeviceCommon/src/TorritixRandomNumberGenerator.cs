/*
 * Fills caller-supplied buffers with cryptographically strong random bytes through
 * RandomNumberGenerator.Fill.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System;
using System.Security.Cryptography;

namespace Torritix.TrustedDevice.Common
{
    public class TorritixRandomNumberGenerator :ITorritixRandomNumberGenerator
    {
        public void GetBytes(byte[] bytes)
        {
            RandomNumberGenerator.Fill(bytes);
        }

        /// <summary>
        /// Static Span overload, callable without an instance but not through the interface.
        /// </summary>
        public static void GetBytes(Span<byte> bytes)
        {
            RandomNumberGenerator.Fill(bytes);
        }
    }
}
