using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Trusted certificate constraint
    /// </summary>
    public abstract class BaseTrustedCertConstraint : ITrustedCertConstraint
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trustedCerts">trusted certs</param>
        protected BaseTrustedCertConstraint(ICerts trustedCerts)
        {
            // Trusted certs are required up front because every Verify call relies on them.
            TrustedCerts = trustedCerts ?? throw new ArgumentNullException("trustedCerts");
        }

        /// <summary>
        /// Verify that constraint is met
        /// </summary>
        /// <param name="info">validation info</param>
        /// <returns><c>true</c> if met, otherwise <c>false</c></returns>
        public abstract bool Verify(IValidationInfo info);

        /// <summary>
        /// Get trusted certs
        /// </summary>
        public ICerts TrustedCerts { get; }

        /// <summary>
        /// Get/Set if require all certs
        /// </summary>
        public bool RequireAllCerts { get; set; } = true;
    }
}
