using System;
using System.IO.Pipes;
using System.Linq;
using System.Net.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Torritix.Client.Framework.Security;
using Torritix.RPC.Transport;
using Torritix.RPC.Transport.Extensions;
using Torritix.RPC.Transport.Interfaces;
using Torritix.RPC.Transport.Security;
using Torritix.RPC.Transport.Wrappers;
using Xunit;

namespace Security.Tests.Part001
{
    public class WindowsPipeTests
    {
        // The test host (dotnet.exe or testhost.exe) is Authenticode-signed by Microsoft.
        private static PipeSecuritySettings Settings(NamedPipeTransportSecurity security = NamedPipeTransportSecurity.None) =>
            new(PipeSecuritySettings.CreateProcessVerifier_CertIgnore(), PipeSecuritySettings.CreateUnelevatedPipeSecurity(), security);

        private static (NamedPipeServerStream, NamedPipeClientStream) Connect()
        {
            var name = "p001-" + Guid.NewGuid().ToString("N");
            var server = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            var client = new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.Asynchronous);
            var waiting = server.WaitForConnectionAsync();
            client.Connect(10000);
            waiting.Wait();
            return (server, client);
        }

        private static IPipeTransportContext Peer(ConnectionInfo info) => (IPipeTransportContext)info.TransportContext;

        [WindowsFact("pipe peer process ids and WinTrust")]
        public void ValidateAndSecureStream_VerifiesThePeerOfEachEnd()
        {
            var (server, client) = Connect();
            using (server)
            using (client)
            {
                var helper = new PipeSecurityHelper(Settings());
                var atServer = helper.ValidateAndSecureStream(server, CancellationToken.None);
                var atClient = helper.ValidateAndSecureStream(client, CancellationToken.None);

                Assert.Same(server, ((IFullDuplex)atServer.TransportStream).FullDuplexStream);
                Assert.Same(client, ((IFullDuplex)atClient.TransportStream).FullDuplexStream);
                foreach (var peer in new[] { Peer(atServer), Peer(atClient) })
                {
                    Assert.Equal(Environment.ProcessId.ToString(), peer.ProcessId);
                    Assert.Equal(Environment.ProcessPath, peer.ExecutablePath, ignoreCase: true);
                }
            }
        }

        [WindowsFact("pipe peer process ids and Negotiate over a pipe")]
        public async Task ValidateAndSecureStream_EncryptAndSign_ReturnsEncryptedStreams()
        {
            var (server, client) = Connect();
            using (server)
            using (client)
            {
                var helper = new DebugPipeSecurityHelper(Settings(NamedPipeTransportSecurity.EncryptAndSign));
                var atServer = Task.Run(() => helper.ValidateAndSecureStream(server, CancellationToken.None));
                var atClient = Task.Run(() => helper.ValidateAndSecureStream(client, CancellationToken.None));

                foreach (var info in await Task.WhenAll(atServer, atClient))
                {
                    Assert.True(((NegotiateStream)((IFullDuplex)info.TransportStream).FullDuplexStream).IsEncrypted);
                    Assert.True(Peer(info).TLS_Enabled);
                }
            }
        }

        [WindowsFact("pipe peer process ids and WinTrust")]
        public void ValidateAndSecureStream_FailsWhenTheVerifierRefusesThePeer()
        {
            var (server, client) = Connect();
            using (server)
            using (client)
            {
                var noTrustedSigner = PipeSecuritySettings.CreateProcessVerifier_BasicThumbprintValidation(new ThumbprintHashes());
                var refusing = new PipeSecurityHelper(new PipeSecuritySettings(noTrustedSigner, PipeSecuritySettings.CreateElevatedPipeSecurity(), NamedPipeTransportSecurity.None));
                var debug = new DebugPipeSecurityHelper(Settings()) { ValidOrInvalid = false };

                Assert.Throws<InvalidProgramException>(() => refusing.ValidateAndSecureStream(server, CancellationToken.None));
                Assert.Throws<InvalidProgramException>(() => debug.ValidateAndSecureStream(client, CancellationToken.None));
            }
        }

        [WindowsFact("pipe peer process ids and QueryFullProcessImageName")]
        public void ProcessHelper_FindsEachEndsProcessAndItsPath()
        {
            var (server, client) = Connect();
            using (server)
            using (client)
            {
                var ids = new[]
                {
                    ProcessHelper.GetPipeClientProcessID_PipeServer(server, CancellationToken.None, null),
                    ProcessHelper.GetPipeServerProcessID_PipeClient(client, CancellationToken.None, null),
                    ProcessHelper.GetPipeServerProcessID_PipeServer(server, CancellationToken.None, null),
                    ProcessHelper.GetPipeClientProcessID_PipeClient(client, CancellationToken.None, null),
                };
                var factory = new ProcessWrapperFactory(new ProcessModuleWrapperFactory());

                Assert.All(ids, id => Assert.Equal(Environment.ProcessId, id));
                Assert.Equal(Environment.ProcessPath, ProcessHelper.GetProcessPathName(Environment.ProcessId, factory, CancellationToken.None, null), ignoreCase: true);
            }
        }

        private sealed class AlwaysThisProcess() : ProcessWrapperFactory(new ProcessModuleWrapperFactory())
        {
            public override IProcessWrapper GetProcessById(int processId) => base.GetProcessById(Environment.ProcessId);
        }

        [WindowsFact("QueryFullProcessImageName")]
        public void GetProcessPathName_RefusesAProcessWhoseIdIsNotTheOneAskedFor()
        {
            Assert.Null(ProcessHelper.GetProcessPathName(4, new AlwaysThisProcess(), CancellationToken.None, null));
        }

        [WindowsFact("pipe ACLs and Windows accounts")]
        public void PipeAcls_AllowSystemAdminsAndTheUser_AndDenyNetworkAndAnonymous()
        {
            var acl = PipeSecuritySettings.CreateUnelevatedPipeSecurity();
            var rules = acl.GetAccessRules(true, true, typeof(SecurityIdentifier)).Cast<PipeAccessRule>()
                .ToDictionary(r => r.IdentityReference.Value, r => r.AccessControlType);

            Assert.True(acl.AreAccessRulesProtected);
            Assert.Equal(AccessControlType.Allow, rules["S-1-5-18"]);
            Assert.Equal(AccessControlType.Allow, rules["S-1-5-32-544"]);
            Assert.Equal(AccessControlType.Allow, rules[WindowsIdentity.GetCurrent().User.Value]);
            Assert.Equal(AccessControlType.Deny, rules["S-1-5-2"]);
            Assert.Equal(AccessControlType.Deny, rules["S-1-5-7"]);
            Assert.Equal(4, PipeSecuritySettings.CreateElevatedPipeSecurity().GetAccessRules(true, true, typeof(SecurityIdentifier)).Count);
            Assert.Throws<ArgumentException>(() => new PipeSecuritySettings(PipeSecuritySettings.CreateProcessVerifier_CertIgnore(), acl, (NamedPipeTransportSecurity)7));
        }
    }
}
