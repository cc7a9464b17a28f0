/*
 * Defines a constraint that carries an explicit set of trusted certificates.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ITrustedCertConstraint : IConstraints
    {
        ICerts TrustedCerts { get; }
    }
}
