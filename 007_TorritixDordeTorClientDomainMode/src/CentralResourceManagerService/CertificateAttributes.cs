using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    /// <summary>
    /// Certificate Attributes Class
    /// </summary>
    public class CertificateAttributes
    {
        /// <summary>
        /// Expiry Date
        /// </summary>
        public string ExpiryDate { get; set; }

        /// <summary>
        /// Issuer
        /// </summary>
        public string Issuer { get; set; }

        /// <summary>
        /// Raw Data of the certificate
        /// </summary>
        public byte[] RawData { get; set; }

        /// <summary>
        /// RSA Key Value of the certificate
        /// </summary>
        public string RSAKeyValueXMLString { get; set; }

        /// <summary>
        /// RSA Public Key 
        /// </summary>
        public RSA RSAPublicKey { get; set; }

        /// <summary>
        /// SHA1 Thumb Print
        /// </summary>
        public string SHA1Thumbprint { get; set; }

        /// <summary>
        /// Certificate Subject
        /// </summary>
        public string Subject { get; set; }
    }
}
