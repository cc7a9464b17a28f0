/*
 * Returns mock information as a name-to-object dictionary.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IMockData
    {
        Dictionary<string, object> GetMockInfo();
    }
}
