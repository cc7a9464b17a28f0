namespace Torritix.Client.Framework.Security;

/// <summary>
/// Certificate trust HRESULTs returned by the chain checks.
/// </summary>
internal enum CryptVerifyMessageError
{
    CERT_E_UNTRUSTEDROOT = unchecked((int)0x800B0109),
    CERT_E_CHAINING = unchecked((int)0x800B010A),
    CERT_E_REVOKED = unchecked((int)0x800B010C),
}
