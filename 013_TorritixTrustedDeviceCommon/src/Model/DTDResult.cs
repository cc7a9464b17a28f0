using Torritix.TrustedDevice.Common.CommandLine;

namespace Torritix.TrustedDevice.Common.Model
{
    /// <summary>
    /// Return codes of the trusted-device results read from the event log.
    /// </summary>
    public static class DTDResult
    {
        /// <summary>
        /// A BIOS verification result whose signed result file does not verify.
        /// </summary>
        public const int BvTamperingDetected = ReturnValue.TamperedResult;
    }
}
