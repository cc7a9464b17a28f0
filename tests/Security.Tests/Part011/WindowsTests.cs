using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.PipeCommunication;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Xunit;

namespace Security.Tests.Part011
{
    public class WindowsTests
    {
        // The test host (dotnet.exe or testhost.exe) is Authenticode-signed by Microsoft, a
        // publisher the signature check takes by default; "Nobody Inc." signs nothing.
        private static readonly CertificateUtilityExtn Certificates = new(new CertificateUtility());
        private static readonly List<string> Nobody = new() { "Nobody Inc." };
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private static string NewPipeName() => "p011-" + Guid.NewGuid().ToString("N");

        private sealed class Communicator : IApiMessageCommunicator
        {
            public bool ExecuteRequest(ICommunicationPipeServer pipeServer, string requestMessage)
            {
                if (requestMessage == "unknown")
                {
                    return false;
                }
                pipeServer.SendMessageAsync("done: " + requestMessage);
                return true;
            }
        }

        [WindowsFact("pipe ACLs, message mode, pipe peer process ids and WinTrust")]
        public async Task Server_AcceptsASignedClient_AndDropsOneOfAnotherPublisher()
        {
            string name = NewPipeName();
            var server = new CommunicationPipeServer(Certificates, name);
            var connected = new TaskCompletionSource();
            var received = new TaskCompletionSource<string>();
            server.OnConnected += (s, e) => connected.TrySetResult();
            server.OnMessageReceived += (s, e) => received.TrySetResult(e.Message);
            server.Start();
            var client = new CommunicationPipeClient(Certificates, name);
            client.Connect();

            Assert.True(client.IsConnected);
            await connected.Task.WaitAsync(Wait);
            await client.SendMessageAsync("héllo");
            Assert.Equal("héllo", await received.Task.WaitAsync(Wait));
            server.Stop();
            client.Disconnect();

            // The drop records MsiSelfHealStartStatus = False, where the test may write HKLM.
            string status = ERegistryKey.MsiSelfHealStartStatus.ToString();
            bool recorded = new RegistryUtility().SetPropertyValue(status, "True");
            name = NewPipeName();
            var refusing = new CommunicationPipeServer(Certificates, name, Nobody);
            bool accepted = false;
            refusing.OnConnected += (s, e) => accepted = true;
            refusing.Start();
            using (var dropped = new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.Asynchronous))
            {
                dropped.Connect(10000);
                Assert.Equal(0, await dropped.ReadAsync(new byte[16]).AsTask().WaitAsync(Wait));
            }
            refusing.Stop();
            Assert.False(accepted);
            if (recorded)
            {
                for (int i = 0; i < 50 && RegistryUtilityExtn.GetPropertyValue(status) != "False"; i++)
                {
                    await Task.Delay(100);
                }
                Assert.Equal("False", RegistryUtilityExtn.GetPropertyValue(status));
                using var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(RegistryUtility.AgentRegistryKey, true);
                key.DeleteValue(status);
            }
        }

        [WindowsFact("pipe ACLs, message mode, pipe peer process ids and WinTrust")]
        public void SendRequest_GetsTheServersReply()
        {
            string name = NewPipeName();
            var server = new CommunicationPipeServer(Certificates, name);
            server.OnMessageReceived += (s, e) => server.SendMessageAsync(e.Message.ToUpperInvariant());
            server.Start();
            try
            {
                var helper = new CommunicationPipeClientHelper();

                Assert.Equal("PING", helper.SendRequest("ping", name));
                Assert.Equal("PONG", helper.SendRequest("pong", name));
                Assert.Equal("Success", helper.SendRequest("no wait", name, false));
            }
            finally
            {
                server.Stop();
            }
        }

        [WindowsFact("the agent's pipe SACCommunicationPipe: its ACL, message mode and peer checks")]
        public async Task ServerHelper_RoutesEachRequestToTheCommunicator_UntilStopped()
        {
            var helper = CommunicationPipeServerHelper.Instance;
            helper.InitializeApiMessageCommunicator(new Communicator());
            helper.InitializePipeServer();
            var client = new CommunicationPipeClient(Certificates, CommunicationConstant.CommunicationPipeServer);
            var reply = new TaskCompletionSource<string>();
            var closed = new TaskCompletionSource();
            client.OnMessageReceived += (s, e) => reply.TrySetResult(e.Message);
            client.OnPipeClosed += (s, e) => closed.TrySetResult();
            try
            {
                var requests = new CommunicationPipeClientHelper();

                Assert.Equal("done: scan", requests.SendRequest("scan"));
                Assert.Equal("Error: Request failed", requests.SendRequest("unknown"));
                client.Connect();
                await client.SendMessageAsync("ping");
                Assert.Equal("done: ping", await reply.Task.WaitAsync(Wait));
            }
            finally
            {
                helper.StopPipeService();
            }

            // Stopping drops the connected client and removes the pipe.
            await closed.Task.WaitAsync(Wait);
            client.Disconnect();
            Assert.Null(helper.SacPipeServer);
            using var late = new NamedPipeClientStream(CommunicationConstant.CommunicationPipeServer);
            Assert.Throws<TimeoutException>(() => late.Connect(500));
        }

        private sealed class InMemoryPipeServer : ICommunicationPipeServer
        {
            public event EventHandler<MessageEventArgs> OnMessageReceived;
            public List<string> Sent { get; } = new();
            public bool IsConnected => true;
            public string PipeName => "in-memory";
            public void Start() { }
            public void Stop() { }
            public Task SendMessageAsync(string message) { Sent.Add(message); return Task.CompletedTask; }
            public Task SendByteMessageAsync(byte[] message) => Task.CompletedTask;
            public void Receive(string message) => OnMessageReceived?.Invoke(this, new MessageEventArgs(message));
        }

        // In this class so that it never runs beside the test above, which shares the singleton.
        [Fact]
        public void ServerHelper_InitializedByBothMethods_HandlesEachRequestOnce()
        {
            var server = new InMemoryPipeServer();
            var helper = CommunicationPipeServerHelper.Instance;
            helper.SacPipeServer = server;
            helper.InitializeApiMessageCommunicator(new Communicator());
            try
            {
                helper.InitializePipeServer();
                helper.InitializeCRMPipeServer();
                server.Receive("scan");
            }
            finally
            {
                helper.StopPipeService();
            }

            Assert.Equal(new[] { "done: scan" }, server.Sent);
        }

        [WindowsFact("pipe ACLs")]
        public void PipeSecurity_GrantsReadWriteToAuthenticatedBuiltinAndLocalUsersOnly()
        {
            var rules = new CommunicationPipeSecurity().GetPipeAccessRule()
                .GetAccessRules(true, false, typeof(SecurityIdentifier)).Cast<PipeAccessRule>().ToList();
            var users = new[] { WellKnownSidType.AuthenticatedUserSid, WellKnownSidType.BuiltinUsersSid, WellKnownSidType.LocalSid }
                .Select(sid => new SecurityIdentifier(sid, null).Value);

            Assert.Equal(users.OrderBy(v => v), rules.Select(r => r.IdentityReference.Value).OrderBy(v => v));
            Assert.All(rules, r =>
            {
                Assert.Equal(AccessControlType.Allow, r.AccessControlType);
                Assert.Equal(PipeAccessRights.ReadWrite, r.PipeAccessRights & ~PipeAccessRights.Synchronize);
            });
        }

        [WindowsFact("pipe peer process ids, psapi and WinTrust")]
        public async Task SignatureVerifier_ChecksThePeersPublisher_AndExemptsNoOtherProcessThanMsiexec()
        {
            string name = NewPipeName();
            using var server = new NamedPipeServerStream(name, PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
            using var client = new NamedPipeClientStream(".", name, PipeDirection.InOut, PipeOptions.Asynchronous);
            Task waiting = server.WaitForConnectionAsync();
            client.Connect(10000);
            await waiting;
            var verifier = new CommunicationPipeSignatureVerifier(Certificates);
            var nobody = new CommunicationPipeSignatureVerifier(Certificates, Nobody);

            Assert.Equal(EReturnCode.SUCCESS, verifier.IsNamePipeClientIsSignedByTorritix(server));
            Assert.Equal(EReturnCode.SUCCESS, verifier.IsNamePipeServerIsSignedByTorritix(client));
            Assert.Equal(EReturnCode.ERROR, nobody.IsNamePipeClientIsSignedByTorritix(server));
            Assert.Equal(EReturnCode.ERROR, nobody.IsNamePipeServerIsSignedByTorritix(client));
            // The client is the test host, not msiexec under the Windows folder.
            Assert.False(verifier.CanExcludeMsiTorritixSignValidation(server));
        }
    }
}
