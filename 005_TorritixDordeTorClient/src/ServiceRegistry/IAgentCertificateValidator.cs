namespace Torritix.DordeTor.Client.ServiceRegistry
{
    /// <summary>
    /// Encapsulate API related to certificate validation
    /// </summary>
    public interface IAgentCertificateValidator
    {
        /// <summary>
        /// This method validates the certificate of the given binary.
        /// </summary>
        /// <param name="agentPath">binary path</param>
        /// <returns>returns true if success</returns>
        bool ValidateFileCertificate(string agentPath);
    }
}
