using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // Generated from the Json response.
    public interface IBiosResultsResponse
    {
        /// <summary>
        /// Validate performs the check; IsValid and ValidatedVerificationResult report its outcome.
        /// </summary>
        bool IsValid { get; }
        Payload Payload { get; set; }
        Signature Signature { get; set; }
        bool Validate();
        bool ValidatedVerificationResult { get; }
    }
}
