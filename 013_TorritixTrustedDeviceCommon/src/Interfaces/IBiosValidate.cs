/*
 * Verifies a base64 payload's signature from certificate, padding and algorithm strings.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosValidate
    {
        bool ValidatePayload(string sigValue, string b64Payload, string sigX509, string sigPadding, string sigAlg);
    }
}
