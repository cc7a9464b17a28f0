using System.Security.Cryptography;
using System.Text;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;

namespace Security.Tests.Part010
{
    public class CertificateUtilityExtnTests : IDisposable
    {
        private readonly CertificateUtilityExtn _extn = new(new CertificateUtility());
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p010-" + Guid.NewGuid());

        public void Dispose()
        {
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        [Fact]
        public void GenerateAsymmetricData_WritesAKeyPairThatWorksTogether()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "UWP"));
            Assert.True(_extn.GenerateAsymmetricData(_dir));

            string privateKey = File.ReadAllText(Path.Combine(_dir, "data.txt"));
            string[] privatePart = Encoding.UTF8.GetString(Convert.FromBase64String(privateKey)).Split('!', 2);
            string[] publicPart = Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(Path.Combine(_dir, "UWP", "clientdata.txt")))).Split('!', 2);
            Assert.Equal(privatePart[0], publicPart[0]);
            using var server = new RSACryptoServiceProvider();
            server.FromXmlString(publicPart[1]);
            using var client = new RSACryptoServiceProvider();
            client.FromXmlString(privatePart[1]);
            Assert.Equal(4096, client.KeySize);
            Assert.Equal("hi"u8.ToArray(), client.Decrypt(server.Encrypt("hi"u8.ToArray(), true), true));
            Assert.True(_extn.GenerateAsymmetricData(_dir));
            Assert.Equal(privateKey, File.ReadAllText(Path.Combine(_dir, "data.txt")));
        }

        [UnixFact]
        public void ValidateUrl_ProbesAUrlForAn200_AndTakesHttpsOnly()
        {
            using var server = new LoopbackHttpServer(request => (request.Url.AbsolutePath == "/ok" ? 200 : 404, Array.Empty<byte>()));
            using var root = new TrustedTestRoot();
            using var https = new LoopbackHttpsServer(root.Issue("localhost", sanDnsName: "localhost"));
            var probe = new RequestHelper();

            Assert.True(probe.CreateValidateWebRequest(server.Url + "ok"));
            Assert.False(probe.CreateValidateWebRequest(server.Url + "missing"));
            Assert.False(_extn.ValidateUrl(server.Url + "ok"));
            Assert.False(_extn.ValidateUrl(server.Url.Replace("http:", "https:") + "ok"));
            // Each probe opens a new connection, checked against its own URL's host.
            Assert.True(_extn.ValidateUrl(https.Url));
            Assert.True(_extn.ValidateUrl(https.Url));
        }

        [Fact]
        public void IsProcessSignedByTorritix_AnUncheckableProcessIsWhatThePipeServerDrops()
        {
            Assert.Equal(EReturnCode.ERROR, _extn.IsProcessSignedByTorritix(int.MaxValue));
        }

        [WindowsFact("psapi and WinVerifyTrust")]
        public void IsProcessSignedByTorritix_ChecksThePublisherOfTheProcessFile()
        {
            Assert.Equal(Environment.ProcessPath, _extn.GetNamedPipeClientProcessFullPath(Environment.ProcessId), ignoreCase: true);
            Assert.Equal(EReturnCode.SUCCESS, _extn.IsProcessSignedByTorritix(Environment.ProcessId));
            Assert.Equal(EReturnCode.ERROR, _extn.IsProcessSignedByTorritix(Environment.ProcessId, new List<string> { "Nobody Inc." }));
        }

        [WindowsFact("WinVerifyTrust")]
        public void ValidateFileCertificate_TakesASignedFileOfAnAllowedPublisherOnly()
        {
            var utility = new CertificateUtility();
            Directory.CreateDirectory(_dir);
            string unsigned = Path.Combine(_dir, "unsigned.exe");
            File.WriteAllText(unsigned, "MZ not signed");

            Assert.True(utility.ValidateFileCertificate(Environment.ProcessPath));
            Assert.False(utility.ValidateFileCertificate(Environment.ProcessPath, new List<string> { "Microsoft Corp" }));
            Assert.False(utility.ValidateFileCertificate(unsigned));
        }

        [WindowsFact("the certificate's friendly name and the machine key store")]
        public void CreateSelfSignCertificate_WritesOnePfxForThisHost()
        {
            var first = _extn.CreateSelfSignCertificate(_dir);
            var second = _extn.CreateSelfSignCertificate(_dir);

            Assert.True(second.HasPrivateKey);
            Assert.Equal("CN=" + System.Net.Dns.GetHostName(), second.Subject);
            Assert.NotEqual(first.Thumbprint, second.Thumbprint);
            Assert.Single(Directory.GetFiles(_dir, "*.pfx"));
        }

        [WindowsFact("WinVerifyTrust and the LocalMachine store")]
        public void InstallTorritixCertificate_RefusesWithoutASignedAgentBesideIt()
        {
            Assert.False(File.Exists(Path.Combine(AppContext.BaseDirectory, "DordeTorAgent.exe")));
            Assert.False(_extn.InstallTorritixCertificate());
        }

        [WindowsFact("shell32 and user32")]
        public void SystemAcceptNotifications_GivesTheUserStateAndIdleSeconds()
        {
            Assert.True(Enum.IsDefined(SystemAcceptNotifications.GetCurrentNotificationState()));
            Assert.True(int.Parse(SystemAcceptNotifications.GetIdleTime()) >= 0);
        }
    }
}
