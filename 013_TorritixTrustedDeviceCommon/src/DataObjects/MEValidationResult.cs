using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The payload of an ME validation answer (MEValidationResponse.Payload).
    /// </summary>
    public class MEValidationResult
    {
        public VerificationResult VerificationResult { get; set; }

        public bool IsValid { get; set; }
    }
}
