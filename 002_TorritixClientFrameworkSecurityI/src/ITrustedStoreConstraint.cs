/*
 * Defines a constraint that carries a read-only certificate store to trust.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ITrustedStoreConstraint : IConstraints
    {
        IReadOnlyCertificateStore TrustedStore { get; }
    }
}
