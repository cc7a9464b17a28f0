/*
 * Store location flags; OR-ing 1 and 2 gives 3, meaning both locations.
 */
using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    [Flags]
    public enum StoreType
    {
        CurrentUser = 0x1,
        LocalMachine = 0x2
    }
}
