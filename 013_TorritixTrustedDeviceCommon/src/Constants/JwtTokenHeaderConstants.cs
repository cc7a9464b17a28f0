/*
 * Holds JWS header values: PS256 and RS256 name RSA-PSS and RSA PKCS#1 v1.5 signatures with
 * SHA-256, and x5t#S256 and x5c name the certificate thumbprint and chain headers.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Ref: https://www.rfc-editor.org/rfc/rfc7515
    /// </summary>
    public static class JwtTokenHeaderConstants
    {
        public const string AlgRsaPSS256 = "PS256";
        public const string AlgRsaPKCS1256 = "RS256";

        public const string AuthSha256CertificateHash = "x5t#S256";
        public const string AuthEmbeddedCertificate = "x5c";

    }
}
