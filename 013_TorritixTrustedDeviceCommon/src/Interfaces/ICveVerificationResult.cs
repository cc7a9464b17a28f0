/*
 * Verification result carrying the CVE server response as settable data.
 */
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ICveVerificationResult : IVerificationResult
    {
        CveVerificationResponse ServerResponseData { get; set; }
    }
}
