namespace Torritix.RPC.Transport.Security
{
    public enum NamedPipeTransportSecurity
    {
        /// <summary>
        /// No additional transport context
        /// </summary>
        None = 0,
        /// <summary>
        /// Client and Server authenticate to the transport
        /// </summary>
        Authenticate = 1,
        /// <summary>
        /// Assumes Authenticate, validates the binary signature to the client
        /// </summary>
        Sign = 2,
        /// <summary>
        /// Assumes Authenticate and Sign, upgrades the connection from a mere tunnel to TLS
        /// </summary>
        EncryptAndSign = 3
    }
}
