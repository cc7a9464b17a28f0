// Stands in for Torritix.RPC.Transport.PipeSecuritySettings off Windows, where a pipe ACL
// (System.IO.Pipes.PipeSecurity) cannot be built: it carries the process verifier and the transport
// security level that PipeSecurityHelper reads, and no ACL.
using System.IO.Pipes;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.RPC.Transport.Interfaces;
using Torritix.RPC.Transport.Security;

namespace Stubs.RpcTransport
{
    public sealed class PipeSettingsWithoutAcl : IPipeSecuritySettings
    {
        public PipeSettingsWithoutAcl(IFileSigningVerifier processVerifier, NamedPipeTransportSecurity transportSecurity)
        {
            ProcessVerifier = processVerifier;
            TransportSecurity = transportSecurity;
        }

        public PipeSecurity PipeSecurity => null;

        public IFileSigningVerifier ProcessVerifier { get; }

        public NamedPipeTransportSecurity TransportSecurity { get; }
    }
}
