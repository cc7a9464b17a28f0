using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Path checks to skip; None runs every check.
    /// </summary>
    [Flags]
    public enum PathCheckOption
    {
        None = 0,
        IgnoreInvalidCharacterCheck = 0x1,
        IgnoreIsAbsoluteCheck = 0x2,
        IgnoreIsDirectoryCheck = 0x4,
        IgnoreIsNotCanonicalCheck = 0x8,
        IgnorePathContainsQuotationCheck = 0x10,
        IgnorePathDoesNotExistCheck = 0x20,
    }
}
