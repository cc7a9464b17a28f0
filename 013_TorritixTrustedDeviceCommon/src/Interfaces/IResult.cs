/*
 * Carries a BIOS operation result: return code, server response, BIOS start address, and the
 * captured image's path with a flag for whether it is new.
 */
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IResult
    {
        int ReturnCode { get; set; }
        BiosResultsResponse ServerResponseData { get; set; }
        ulong BiosStartAddress { get; set; }
        string CapturedImageFilePath { get; set; }
        bool CapturedImageIsNew { get; set; }
    }
}
