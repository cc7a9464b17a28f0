using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Integrity levels that a process may run at to pass a check.
    /// </summary>
    [Flags]
    public enum ValidIntegrityLevelOption
    {
        IncludeUntrusted = 0x1,
        IncludeLow = 0x2,
        IncludeMedium = 0x4,
        IncludeMediumPlus = 0x8,
        IncludeHigh = 0x10,
        IncludeSystemIntegrity = 0x20,
        IncludeIntegrityLevelProtected = 0x40,
        IncludeIntegrityLevelSecureProcess = 0x80,
        IncludeIntegrityLevelSecureProcessLegacy = 0x100,
    }
}
