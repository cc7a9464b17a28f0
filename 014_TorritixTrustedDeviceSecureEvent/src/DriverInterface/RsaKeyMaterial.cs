using System;

namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// DriverInterfaceObjectFactory
    /// </summary>
    public class DriverInterfaceObjectFactory
    {
        private static IDriverInterfaceObject FromBytes(Type objectType, byte[] bytes)
        {
            // The lookup invokes a public static method, so a public static method named exactly
            // "Getbytes" with this casing must exist on the type.
            return (IDriverInterfaceObject)objectType.InvokeMember("Getbytes",
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { bytes });
        }
    }
    /// <summary>
    /// CspRsaPub
    /// </summary>
    public class CspRsaPub : IDriverInterfaceObject
    {
        public UInt32 Magic;
        public UInt32 BitLen;
        public UInt32 PublicExponent;

        public byte[] GetBytes()
        {
            // Twelve bytes hold three 4-byte fields in order Magic, BitLen and PublicExponent,
            // each in host byte order as BitConverter writes them.
            byte[] result = new byte[12];
            BitConverter.GetBytes(Magic).CopyTo(result, 0);
            BitConverter.GetBytes(BitLen).CopyTo(result, 4);
            BitConverter.GetBytes(PublicExponent).CopyTo(result, 8);
            return result;
        }

        public int GetBytesLength()
        {
            // This must stay equal to the array size built by GetBytes.
            return 12;
        }
    }
}
