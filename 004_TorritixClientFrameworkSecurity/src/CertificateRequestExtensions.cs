using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Class for CertificateRequest extensions to help with getting a signing request in pem form
/// </summary>
public static class CertificateRequestExtensions
{
    /// <summary>
    /// CertificateSigningRequest ASCII armor (PEM) header for exporting a csr.
    /// </summary>
    private const string CertificateSigningRequestPemHeader = "-----BEGIN CERTIFICATE REQUEST-----";

    /// <summary>
    /// CertificateSigningRequest ASCII armor (PEM) footer for exporting a csr.
    /// </summary>
    private const string CertificateSigningRequestPemFooter = "-----END CERTIFICATE REQUEST-----";

    /// <summary>
    /// Creates a signing request and exports it as a PEM-encoded string
    /// </summary>
    /// <param name="request">The current request</param>
    /// <returns>The PEM-encoded signing request</returns>
    public static string CreateSigningRequestPem(this CertificateRequest request)
    {
        // CreateSigningRequest yields the DER-encoded PKCS#10 request, which is wrapped here.
        return PemEncodeSigningRequest(request.CreateSigningRequest());
    }

    private static string PemEncodeSigningRequest(byte[] pkcs10)
    {
        var builder = new StringBuilder();
        builder.AppendLine(CertificateSigningRequestPemHeader);

        string base64 = Convert.ToBase64String(pkcs10);
        // The base64 body is split into lines of 64 characters; a 100-character body gives lines
        // of 64 and 36. Empty input writes only the header and footer.
        for (int offset = 0; offset < base64.Length;)
        {
            const int LineLength = 64;
            int lineEnd = Math.Min(offset + LineLength, base64.Length);
            // AppendLine uses Environment.NewLine, so line endings follow the platform.
            builder.AppendLine(base64[offset..lineEnd]);
            offset = lineEnd;
        }
        builder.AppendLine(CertificateSigningRequestPemFooter);
        return builder.ToString();
    }
}
