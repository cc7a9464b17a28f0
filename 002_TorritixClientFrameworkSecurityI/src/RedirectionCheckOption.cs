using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Redirection checks to skip; None reports every link, junction and device path.
    /// </summary>
    [Flags]
    public enum RedirectionCheckOption
    {
        None = 0,
        IgnoreDevicePathCheck = 0x1,
        IgnoreSymbolicLink = 0x2,
        IgnoreHardlink = 0x4,
        IgnoreJunctionMountpoint = 0x8,
        IgnorePathDoesNotExist = 0x10,
    }
}
