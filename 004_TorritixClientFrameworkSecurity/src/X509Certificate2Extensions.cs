using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security;
/// <summary>
/// X509Certificate2 extension class for helping with calculating thumbprint and subject public key info
/// </summary>
public static class X509Certificate2Extensions
{
    /// <summary>
    /// Returns the base64(hash(x509certificate.pubkeyinfo))
    /// </summary>
    /// <param name="cert">Certificate used to get the thumbprint</param>
    /// <returns>base64 encoded string of hashed value</returns>
    public static string GetSubjectPublicKeyInfoHash(this X509Certificate2 cert)
    {
        // SHA-256 by default.
        return GetSubjectPublicKeyInfoHash(cert, HashType.Sha256);
    }

    /// <summary>
    /// Returns the base64(hash(x509certificate.pubkeyinfo))
    /// </summary>
    /// <param name="cert">Certificate used to get the thumbprint</param>
    /// <param name="hashType">Enum type of hash algorithm to use</param>
    /// <returns>base64 encoded string of hashed value</returns>
    public static string GetSubjectPublicKeyInfoHash(this X509Certificate2 cert, HashType hashType)
    {
        return CertHelper.GenerateSubjectPublicKeyInfoHash(cert, hashType);
    }

    /// <summary>
    /// Returns the hex encoded string of hash(cert[i].RawData))
    /// </summary>
    /// <param name="cert">Certificate used to get the thumbprint</param>
    /// <returns>Hex encoded string of hashed value</returns>
    public static string GetThumbprint(this X509Certificate2 cert)
    {
        // SHA-1 by default, the same hash the platform uses for X509Certificate2.Thumbprint.
        return GetThumbprint(cert, HashType.Sha1);
    }

    /// <summary>
    /// Returns the hex encoded string of hash(cert[i].RawData))
    /// </summary>
    /// <param name="cert">Certificate used to get the thumbprint</param>
    /// <param name="hashType">Enum type of hash algorithm to use</param>
    /// <returns>Hex encoded string of hashed value</returns>
    public static string GetThumbprint(this X509Certificate2 cert, HashType hashType)
    {
        return CertHelper.GenerateThumbprint(cert, hashType);
    }

    /// <summary>
    /// Returns the base64url(sha256(rawdata)) for use as a JWT thumbprint
    /// </summary>
    /// <param name="cert">Certificate used to get the thumbprint</param>
    /// <returns>Base64url(sha256(rawdata))</returns>
    public static string JwtCompliantThumbprint(this X509Certificate2 cert)
    {
        byte[]? hashedData = null;
        using (var hashAlgo = new HashFactory().CreateHash(HashType.Sha256))
        {
            // Hashes the whole DER certificate, not just its public key info.
            hashedData = hashAlgo.ComputeHash(cert.RawData);
        }
        return Base64UrlEncode(hashedData);
    }

    /// <summary>
    /// Encode Base64Url compliant string
    /// </summary>
    /// <param name="arg">string to encode</param>
    /// <returns>base64url encoded string</returns>
    private static string Base64UrlEncode(byte[]? arg)
    {
        if (arg == null)
        {
            // Null input gives an empty string rather than an exception.
            return string.Empty;
        }

        string s = Convert.ToBase64String(arg); // Regular base64 encoder
        // A 32-byte SHA-256 hash encodes to 44 characters ending in one '='. Stripping the '='
        // leaves 43.
        s = s.Split('=')[0]; // Remove any trailing '='s
        s = s.Replace('+', '-'); // 62nd char of encoding
        s = s.Replace('/', '_'); // 63rd char of encoding

        return s;
    }

    /// <summary>
    /// Decode Base64UrlEncoded string
    /// </summary>
    /// <param name="arg">string to decode</param>
    /// <returns>Decoded byte array</returns>
    private static byte[] Base64UrlDecode(string arg)
    {
        string s = arg;
        s = s.Replace('-', '+'); // 62nd char of encoding
        s = s.Replace('_', '/'); // 63rd char of encoding
        // A length of 1 mod 4 cannot come from valid base64. For example, a 43-character string
        // gets one '=' back, bringing it to 44.
        switch (s.Length % 4) // Pad with trailing '='s
        {
            case 0: break; // No pad chars in this case
            case 2: s += "=="; break; // Two pad chars
            case 3: s += "="; break; // One pad char
            default: throw new Exception("Illegal base64url string!");
        }
        return Convert.FromBase64String(s); // Standard base64 decoder
    }
}
