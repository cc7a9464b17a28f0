/*
 * Contract for trust checks on signed files, domains, URLs and TLS server certificates, plus
 * reading the exponent and modulus from an RSA public key in XML form.
 */
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
  public interface ICertificateUtility
  {
    public bool ValidateFileCertificate(string filePath, List<string> requiredCertificateSubjectList = null);

    public bool IsExecutableFileTrusted(string filePath); 
    bool ValidateDomain(string url);
    bool IsValidUrl(string url);
    /// <summary>
    /// Takes the TLS policy errors with the certificate; the allowed subject list is optional.
    /// </summary>
    bool ValidateUrlCertificate(X509Certificate certificate, SslPolicyErrors sslPolicyErrors,
      List<string> requiredCertificateSubjectList = null);
    string GetExponent(string rsaPublicKeyXml);
    string GetModulus(string rsaPublicKeyXml);
  }
}
