/*
 * Signed result file shape used when the certificate is one string.
 */
namespace Torritix.TrustedDevice.Common.Model
{
    public class ResultBlobSinglex509
    {
        public string Payload { get; set; }
        public SignatureSinglex509 Signature { get; set; }
    }
}
