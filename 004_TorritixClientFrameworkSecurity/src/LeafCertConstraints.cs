using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Leaf certificate constraint
    /// </summary>
    public class LeafCertConstraints : BaseTrustedCertConstraint
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="trustedCerts">trusted certs</param>
        public LeafCertConstraints(ICerts trustedCerts) : base(trustedCerts)
        {
        }

        /// <summary>
        /// Verify constraint is met
        /// </summary>
        /// <param name="info">validation info</param>
        /// <returns><c>true</c> if met, otherwise <c>false</c></returns>
        public override bool Verify(IValidationInfo info)
        {
            // Missing info or cert list fails the constraint rather than throwing.
            if (info?.Certs == null)
            {
                return false;
            }

            bool foundTrustedCert = false;

            foreach (var cert in info.Certs)
            {
                // Entries without a chain are skipped and count neither for nor against trust.
                if (cert?.Chain != null)
                {
                    // The first chain element is treated as the leaf; an empty chain makes First
                    // throw.
                    X509Certificate2 leaf = cert.Chain.First();

                    if (TrustedCerts.Contains(leaf))
                    {
                        foundTrustedCert = true;
                    }
                    else
                    {
                        // The leaf cert is not one of the trusted certs
                        if (RequireAllCerts)
                        {
                            // With RequireAllCerts, a single untrusted leaf fails the whole check.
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
