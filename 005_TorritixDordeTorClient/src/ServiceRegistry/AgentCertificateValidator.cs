/*
 * Checks an agent executable's certificate by passing the path to the injected certificate utility
 * and returning its result unchanged; the plugin resolver calls it before launching an agent.
 */
using Torritix.DordeTor.Client.SecurityHelper;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.ServiceRegistry
{
    [SupportedOSPlatform("windows")]
    public class AgentCertificateValidator : IAgentCertificateValidator
    {
        private readonly ICertificateUtility CertificateUtility;

        public AgentCertificateValidator(ICertificateUtility certificateUtility)
        {
            this.CertificateUtility = certificateUtility;
        }

        public bool ValidateFileCertificate(string agentPath)
        {
            return CertificateUtility.ValidateFileCertificate(agentPath);
        }
    }
}
