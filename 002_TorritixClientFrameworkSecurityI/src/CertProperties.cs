using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Subject of a certificate or signing request: IssueTo is its common name, Email its e-mail
    /// address, and KeySizeBits the size of an RSA key made for it.
    /// </summary>
    public class CertProperties
    {
        public string IssueTo { get; set; }
        public string FriendlyName { get; set; }
        public string Email { get; set; }
        public int KeySizeBits { get; set; } = 2048;

        /// <summary>
        /// The X.500 name CN=IssueTo, E=Email (e-mail left out when empty), with each value
        /// escaped.
        /// </summary>
        public string DistinguishName()
        {
            var builder = new X500DistinguishedNameBuilder();
            builder.AddCommonName(IssueTo);
            if (!string.IsNullOrEmpty(Email))
            {
                builder.AddEmailAddress(Email);
            }
            return builder.Build().Name;
        }
    }
}
