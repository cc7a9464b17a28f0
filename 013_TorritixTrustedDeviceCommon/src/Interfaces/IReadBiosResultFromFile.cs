/*
 * Reads a BIOS results response from a file.
 */
using Torritix.TrustedDevice.Common.DataObjects;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IReadBiosResultFromFile
    {
       BiosResultsResponse ReadBiosResult();
    }
}
