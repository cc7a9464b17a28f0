/*
 * Describes a BIOS results response as a payload plus a signature.
 */
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Model;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // Generated from the Json response.
    public interface IBiosResultsResponse
    {
        bool IsValid { get; }
        BiosPayload Payload { get; set; }
        Signature Signature { get; set; }
        /// <summary>
        /// Validate is a method, unlike the read-only validity properties beside it.
        /// </summary>
        bool Validate();
        bool ValidatedVerificationResult { get; }
    }
}
