using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Torritix.Client.Framework.Security;
using Torritix.RPC.Transport;
using Torritix.RPC.Transport.Security;
using Torritix.RPC.Transport.Wrappers;
using Stubs.RpcTransport;
using Xunit;

namespace Security.Tests.Part001
{
    public class PipeSecurityTests
    {
        private static PipeSettingsWithoutAcl Settings() =>
            new(PipeSecuritySettings.CreateProcessVerifier_CertIgnore(), NamedPipeTransportSecurity.None);

        private static X509Certificate2 Cert(string cn) =>
            new CertificateRequest("CN=" + cn, System.Security.Cryptography.ECDsa.Create(), System.Security.Cryptography.HashAlgorithmName.SHA256)
                .CreateSelfSigned(DateTimeOffset.UtcNow, DateTimeOffset.UtcNow.AddDays(1));

        [Fact]
        public void ThumbprintVerifier_AcceptsAFileWhenAnyOneSignatureHasATrustedLeaf()
        {
            X509Certificate2 trusted = Cert("trusted"), other = Cert("other");
            var verifier = (PeAuthenticodeVerifier)PipeSecuritySettings.CreateProcessVerifier_BasicThumbprintValidation(new ThumbprintHashes { trusted });
            FileSigningValidationCert Signature(X509Certificate2 leaf) => new(DateTime.UtcNow, "sha256", new[] { leaf });

            Assert.True(verifier.Constraints.Verify(new FileSigningValidationInfo("a.exe", new[] { Signature(other), Signature(trusted) })));
            Assert.False(verifier.Constraints.Verify(new FileSigningValidationInfo("a.exe", new[] { Signature(other) })));
        }

        [Fact]
        public void CertIgnoreVerifier_StillRefusesAnUnsignedFile()
        {
            // CheckTamper has no AllowNoSignatures, so the verifier goes on to WinTrust, which
            // refuses the file (off Windows WinTrust is absent and the verifier also refuses).
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "MZ unsigned");
            using var fileLock = new FileLock(path);

            Assert.NotEqual(0, PipeSecuritySettings.CreateProcessVerifier_CertIgnore().Verify(fileLock));
        }

        [Fact]
        public void ValidateProcess_RefusesAnIdOfNoRunningProcess()
        {
            var context = new PipeTransportContext();

            Assert.Throws<ArgumentException>(() => new PipeSecurityHelper(Settings()).ValidateProcess(int.MaxValue, CancellationToken.None, ref context));
            Assert.Null(context.ExecutablePath);
        }

        [Fact]
        public void ValidateAndSecureStream_RefusesANullStreamAndACancelledRequest()
        {
            var helper = new PipeSecurityHelper(Settings());
            using var server = new NamedPipeServerStream("p001-" + Guid.NewGuid().ToString("N"));
            using var client = new NamedPipeClientStream("p001-none");

            Assert.Throws<ArgumentNullException>(() => helper.ValidateAndSecureStream((NamedPipeServerStream)null, CancellationToken.None));
            Assert.Throws<ArgumentNullException>(() => helper.ValidateAndSecureStream((NamedPipeClientStream)null, CancellationToken.None));
            Assert.Throws<OperationCanceledException>(() => helper.ValidateAndSecureStream(server, new CancellationToken(true)));
            Assert.Throws<OperationCanceledException>(() => helper.ValidateAndSecureStream(client, new CancellationToken(true)));
        }

        [Fact]
        public void DebugHelper_AcceptsOrRefusesEveryProcess()
        {
            var helper = new DebugPipeSecurityHelper(Settings());
            var context = new PipeTransportContext();

            Assert.True(helper.ValidateProcess(int.MaxValue, CancellationToken.None, ref context));
            helper.ValidOrInvalid = false;
            Assert.False(helper.ValidateProcess(Environment.ProcessId, CancellationToken.None, ref context));
            Assert.Throws<OperationCanceledException>(() => helper.ValidateProcess(1, new CancellationToken(true), ref context));
        }

        [Fact]
        public void ProcessWrapper_RaisesExitedWithItselfAsSender()
        {
            var start = OperatingSystem.IsWindows() ? new ProcessStartInfo("cmd.exe", "/c exit 3") : new ProcessStartInfo("/bin/sh", "-c \"exit 3\"");
            using var exited = new ManualResetEventSlim();
            using var wrapper = new ProcessWrapper(new Process { StartInfo = start, EnableRaisingEvents = true }, new ProcessModuleWrapperFactory());
            object sender = null;
            wrapper.Exited += (s, _) => { sender = s; exited.Set(); };

            Assert.True(wrapper.Start());
            Assert.True(exited.Wait(10000));
            Assert.Same(wrapper, sender);
            Assert.Equal(3, wrapper.ExitCode);
        }
    }
}
