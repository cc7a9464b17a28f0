using System.Linq;

namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// Tyhe list of requests that the BIOS can send to iDRAC.
    /// </summary>
    public enum MERequests
    {
        /// <summary>
        /// Request the AuthPub key from iDRAC which will be used to validate cryptographically the certificates
        /// </summary>
        CryptoAndFirmwareInfo,

        /// <summary>
        /// Request to validate the ME Firmware partitions (which start and end within the BIOS memory)
        /// </summary>
        FirmwareValidation
    }
}
