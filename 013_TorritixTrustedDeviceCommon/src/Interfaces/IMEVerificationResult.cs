/*
 * Verification result carrying the ME server validation response.
 */
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IMEVerificationResult : IVerificationResult
    {
        MEValidationResponse ServerResponseData { get; set; }
    }
}
