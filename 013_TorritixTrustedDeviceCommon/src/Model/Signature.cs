/*
 * Signature block with a certificate list; only the first certificate is used for verification.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Model
{
    public class Signature
    {
        public string Padding { get; set; }
        public string Value { get; set; }
        public string HashAlg { get; set; }

        public List<string> X509 { get; set; }
    }
}
