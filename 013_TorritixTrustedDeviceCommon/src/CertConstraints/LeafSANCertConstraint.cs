/*
 * Accepts validation info only when some certificate entry's first chain element has a DNS name
 * exactly equal to the configured one. Each mismatch is logged as a warning and the first match at
 * debug level.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.CertConstraints
{
    public class LeafSANCertConstraint : ICertConstraints
    {
        private ILogHelper LogHelper { get; }

        public LeafSANCertConstraint(string exactDns, ILogHelper logHelper)
        {
            LogHelper = logHelper;
            ExactDns = exactDns ?? throw new System.ArgumentNullException(nameof(exactDns));
        }

        private string ExactDns { get; }
        public ICerts TrustedCerts => throw new System.NotImplementedException();

        public bool Verify(IValidationInfo info)
        {
            // Missing info or a missing certificate list counts as a failed check rather than an
            // error.
            if (info?.Certs == null)
            {
                return false;
            }

            foreach (var certInfo in info.Certs)
            {
                var certDnsName = certInfo?.Chain?.First()?.GetNameInfo(X509NameType.DnsName, false);

                // This is an ordinal, case-sensitive comparison, and a null name from a missing
                // entry or chain simply fails to match.
                if (ExactDns.Equals(certDnsName))
                {
                    LogHelper?.LogDebug($"Leaf cert SAN {certDnsName} matches the restriction {ExactDns}");
                    return true;
                }

                LogHelper?.LogWarning($"Leaf cert SAN was {certDnsName} which does not match the restriction {ExactDns}");
            }
            LogHelper?.LogWarning($"No leaf cert SAN matched {ExactDns}");

            return false;
        }
    }
}
