/*
 * Names HMAC (HS), RSA (RS) and RSA-PSS (PS) signing, each over SHA-256, 384 or 512.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public enum SigningAlgorithmType
    {
        HS256,
        HS384,
        HS512,
        RS256,
        RS384,
        RS512,
        PS256,
        PS384,
        PS512,
    }
}
