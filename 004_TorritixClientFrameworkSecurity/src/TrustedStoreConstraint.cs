using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Trusted store constraint
    /// </summary>
    public class TrustedStoreConstraint : ITrustedStoreConstraint
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trustedStore">trusted store</param>
        public TrustedStoreConstraint(IReadOnlyCertificateStore trustedStore)
        {
            TrustedStore = trustedStore ?? throw new ArgumentNullException(nameof(trustedStore));
        }

        /// <summary>
        /// Get trusted store
        /// </summary>
        public IReadOnlyCertificateStore TrustedStore { get; }

        /// <summary>
        /// Verify that constraint is met
        /// </summary>
        /// <param name="info">validation info</param>
        /// <returns><c>true</c> if met, otherwise <c>false</c></returns>
        public bool Verify(IValidationInfo info)
        {
            if (info?.Certs == null)
            {
                return false;
            }

            foreach (var cert in info.Certs)
            {
                // Null-safe chain access skips entries without a chain; an empty chain still makes
                // First throw.
                System.Security.Cryptography.X509Certificates.X509Certificate2? leaf = cert?.Chain?.First();
                if (leaf != null && TrustedStore.Contains(leaf))
                {
                    // Passes as soon as any one leaf is found in the store.
                    return true;
                }
            }

            return false;
        }
    }
}
