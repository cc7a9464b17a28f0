namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// A certificate constraint, as the trusted-certificate constraints are.
    /// </summary>
    public interface ICertConstraints : ITrustedCertConstraint
    {
    }
}
