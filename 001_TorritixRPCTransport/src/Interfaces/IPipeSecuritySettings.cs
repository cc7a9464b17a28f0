using System.IO.Pipes;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.RPC.Transport.Security;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IPipeSecuritySettings
    {
        /// <summary>
        /// Windows security access control for enforcing pipe connection rights
        /// </summary>
        PipeSecurity PipeSecurity { get; }

        /// <summary>
        /// Signing validation helper for enforcing trusted binaries
        /// </summary>
        IFileSigningVerifier ProcessVerifier { get; }

        /// <summary>
        /// Some combination of Authenticate|Sign|EncryptAndSign|None, default is None.
        /// </summary>
        NamedPipeTransportSecurity TransportSecurity { get; }
    }
}
