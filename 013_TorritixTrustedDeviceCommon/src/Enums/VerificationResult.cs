/*
 * Verification result codes; numbering has gaps (5, 6, 9, 10, 12 are not defined here).
 */
namespace Torritix.TrustedDevice.Common.Enums
{
    public enum VerificationResult
    {
        /// <summary>
        /// Both ValidationSucceeded (0) and Success (99) exist, so a success test must choose which
        /// it means.
        /// </summary>
        ValidationSucceeded = 0,
        ValidationFailed = 1,
        TamperingDetected = 2,
        UnknownError = 3,
        InvalidParameter = 4,
        ServerInternalError = 7,
        DriverError = 8,
        PlatformUnsupported = 11,
        NetworkConnectionError = 13,
        DeviceUnsupported = 14,
        DeviceNotSubscribed = 15,
        Success = 99,
        // Not checked yet: below every result a check gives.
        NotChecked = -1
    }
}
