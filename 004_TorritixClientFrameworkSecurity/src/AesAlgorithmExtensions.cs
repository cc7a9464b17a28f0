using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Extensions to <see cref="AesAlgorithm"/>.
/// </summary>
public static class AesAlgorithmExtensions
{
    /// <summary>
    /// The name that <see cref="System.Security.Cryptography.Aes.Create(string)"/> takes for the
    /// algorithm ("AES", "AesCryptoServiceProvider" or "AesManaged"): the member's own name.
    /// </summary>
    public static string Name(this AesAlgorithm algorithm) => algorithm.ToString();
}
