using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Torritix.TrustedDevice.Sel.Common.Utils
{
    /// <summary>
    /// Converts an enum to and from the bytes of its underlying type (four for a uint enum), in
    /// machine byte order like BitConverter.
    /// </summary>
    public static class UnderlyingEnumBitConverter
    {
        public static byte[] ToBytes<T>(T value) where T : struct, Enum
        {
            var bytes = new byte[Unsafe.SizeOf<T>()];
            MemoryMarshal.Write(bytes, in value);
            return bytes;
        }

        /// <summary>
        /// Reads the value from the first bytes of the array; the rest is ignored.
        /// </summary>
        public static T FromBytes<T>(byte[] bytes) where T : struct, Enum
        {
            return MemoryMarshal.Read<T>(bytes);
        }
    }
}
