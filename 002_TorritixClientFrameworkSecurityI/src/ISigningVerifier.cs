/*
 * Defines the options, trusted root certificates and constraints shared by the text, file and JSON
 * verifiers.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ISigningVerifier
    {
        IVerifierOptions Options { get; }
        ICerts TrustedRootCerts { get; set; }
        IConstraints Constraints { get; set; }
    }
}
