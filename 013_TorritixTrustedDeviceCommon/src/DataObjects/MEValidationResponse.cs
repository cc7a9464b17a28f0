/*
 * Typed view of a server validation response that reads and writes the payload as an
 * MEValidationResult through base helpers; validation passes when that result ranks above
 * NotChecked.
 */
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects;

public class MEValidationResponse : ServerValidationResponse
{
    [JsonIgnore]
    public MEValidationResult Payload
    {
        get { return GetPayloadObject<MEValidationResult>(); }
        set { SetPayloadObject(value); }
    }

    [JsonIgnore]
    public override bool ValidationResult
    {
        get { return (Payload != null && Payload.VerificationResult > Enums.VerificationResult.NotChecked); }
    }
    [JsonIgnore]
    public override bool IsPayloadValid => Payload?.IsValid ?? false;
}
