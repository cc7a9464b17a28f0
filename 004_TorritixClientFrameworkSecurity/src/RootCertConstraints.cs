using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Root certificate constraint
    /// </summary>
    public class RootCertConstraints : BaseTrustedCertConstraint
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trustedCerts">trusted certs</param>
        public RootCertConstraints(ICerts trustedCerts) : base(trustedCerts)
        {
        }

        /// <summary>
        /// Verify constraint is met
        /// </summary>
        /// <param name="info">validation info</param>
        /// <returns><c>true</c> if met, otherwise <c>false</c></returns>
        public override bool Verify(IValidationInfo info)
        {
            if (info?.Certs == null)
            {
                return false;
            }

            bool foundTrustedCert = false;

            foreach (var cert in info.Certs)
            {
                if (cert?.Chain != null)
                {
                    // The last chain element is treated as the root; an empty chain makes Last
                    // throw.
                    X509Certificate2 root = cert.Chain.Last();

                    if (TrustedCerts.Contains(root))
                    {
                        foundTrustedCert = true;
                    }
                    else
                    {
                        // The root cert is not one of the trusted certs
                        if (RequireAllCerts)
                        {
                            // With RequireAllCerts, a single untrusted root fails the whole check.
                            return false;
                        }
                    }
                }
            }

            // False also when no entry had a chain, so an empty set never passes.
            return foundTrustedCert;
        }
    }
}
