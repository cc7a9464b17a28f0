/*
 * Signature block whose X509 node holds a single certificate string.
 */
namespace Torritix.TrustedDevice.Common.Model
{
    public class SignatureSinglex509
    {
        public string Padding { get; set; }
        public string Value { get; set; }
        public string HashAlg { get; set; }
        public string X509 { get; set; }
    }
}
