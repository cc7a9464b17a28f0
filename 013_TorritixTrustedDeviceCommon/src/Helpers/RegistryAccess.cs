using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Helpers
{
    /// <summary>
    /// The registry the library reads and writes. It is the Windows registry unless a program (or
    /// a test) sets another factory, such as an in-memory one off Windows.
    /// </summary>
    public static class RegistryAccess
    {
        public static IRegistryKeyFactory Factory { get; set; } = new RegistryKeyFactory();
    }
}
