using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.StateLogger;
using Xunit;

namespace Security.Tests.Part012
{
    public class SystemTests
    {
        [Fact]
        public void PortUtility_GivesAPortInItsRangeThatNothingListensOn()
        {
            int port = PortUtility.GetFreeAvailablePort();

            Assert.InRange(port, 9012, 15011);
            Assert.DoesNotContain(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), l => l.Port == port);
        }

        [Fact]
        public void SystemUtility_OnlyTheFirstInstanceGetsTheMutexAndBuildsFrom22000AreWindows11()
        {
            string guid = Guid.NewGuid().ToString();

            Assert.True(SystemUtility.IsFirstInstance(guid));
            Assert.False(SystemUtility.IsFirstInstance(guid));
            Assert.True(SystemUtility.IsWindows11orHigher("10.0.22000"));
            Assert.False(SystemUtility.IsWindows11orHigher("10.0.19045"));
            Assert.False(SystemUtility.IsWindows11orHigher("10.0"));
        }

        [Fact]
        public void NetworkConnectionChecker_RaisesTheInitialStatusWhenAsked()
        {
            var checker = new NetworkConnectionChecker();
            var raised = new List<NetworkStatus>();
            checker.OnNetworkStausChanged += (_, status) => raised.Add(status);

            checker.StartListeningNetworkStatus(true);

            Assert.Equal(checker.IsNetworkAvailable(), Assert.Single(raised));
        }

        [Fact]
        public void ProxyUtility_GivesNoProxyForADirectConnection()
        {
            Assert.Null(ProxyUtility.ConvertProxyToWebProxy(new Proxy { ProxyOption = EProxyOption.Direct, ProxyAddress = "proxy.test", ProxyPort = 8080 }));
        }

        [Fact]
        public void ProxyUtility_BuildsAWebProxyWithTheDomainUserAndPassword()
        {
            var proxy = new Proxy
            {
                ProxyOption = EProxyOption.Manual,
                ProxyAddress = "proxy%2Etest",
                ProxyPort = 8080,
                ProxyDomain = @"CORP\alice",
                ProxyUserName = @"CORP\alice",
                ProxySecretCode = "s3cret"
            };

            WebProxy webProxy = ProxyUtility.ConvertProxyToWebProxy(proxy);

            Assert.Equal(new Uri("http://proxy.test:8080"), webProxy.Address);
            var credential = (NetworkCredential)webProxy.Credentials;
            Assert.Equal(("CORP", "alice", "s3cret"), (credential.Domain, credential.UserName, credential.Password));
        }

        [Fact]
        public void ProxyUtility_SetsNoCredentialsWithoutAPassword()
        {
            var proxy = new Proxy { ProxyOption = EProxyOption.Manual, ProxyAddress = "http://proxy.test", ProxyPort = 3128, ProxyUserName = "bob" };

            WebProxy webProxy = ProxyUtility.ConvertProxyToWebProxy(proxy);

            Assert.Equal(new Uri("http://proxy.test:3128"), webProxy.Address);
            Assert.Null(webProxy.Credentials);
        }

        [Fact]
        public void ProjectDetails_IsConsumerWithoutTheRegistryValueOrTheProjectTypeFile()
        {
            Assert.Equal(nameof(EProjectType.Consumer), ProjectDetails.FetchProjectType());
        }

        [Fact]
        public void SmBiosStructure_ReadsAStructureAndItsStringsThenTheNext()
        {
            byte[] table = Encoding.ASCII.GetBytes("\u0002\u0008\u0010\u0000\u0001\u0002\u0003\u0004Torritix\0Board\0A01\0/7XK2Q13/CN1/\0\0"
                + "\u007F\u0004\u0011\u0000\0\0");
            using var reader = new BinaryReader(new MemoryStream(table));

            reader.ReadByte();
            var board = new SmBiosStructure(reader);
            reader.ReadByte();
            var end = new SmBiosStructure(reader);

            Assert.Equal((2, 8, 0x10), (board.Type, board.Length, board.Handle));
            Assert.Equal("/7XK2Q13/CN1/", board.GetStringByIndex(board.Header[7]));
            Assert.Null(board.GetStringByIndex(0));
            Assert.Null(board.GetStringByIndex(5));
            Assert.Equal(127, end.Type);
        }

        [Fact]
        public void SmBiosStructure_RefusesATruncatedStructure()
        {
            using var reader = new BinaryReader(new MemoryStream(new byte[] { 2, 8, 0x10, 0, 1 }));
            reader.ReadByte();

            Assert.Throws<Exception>(() => new SmBiosStructure(reader));
        }

        [Fact]
        public void ChecksumValidatorUtility_HashesAndRefusesDataWithoutTheDordeTorRoot()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", ChecksumValidatorUtility.GetCheckSumValue("abc"));
            Assert.Null(ChecksumValidatorUtility.GetCertFromStore());
            Assert.False(ChecksumValidatorUtility.VerifyData("abc", Convert.ToBase64String(new byte[256])));
            Assert.False(ChecksumValidatorUtility.VerifyData("abc", "not base64"));
        }

        [Fact]
        public void InstallerConstants_GivesTheMessageOfAKnownCodeOnly()
        {
            Assert.Contains("Safe Mode", InstallerConstants.GetInstallerStatus("1652").StatusMessage);
            InstallerStatus unknown = InstallerConstants.GetInstallerStatus("65535");
            Assert.Equal(("65535", null), (unknown.StatusCode, unknown.StatusMessage));
        }

        [Fact]
        public void LanguageProvider_TakesTheUsersRegionWhenTheLanguageHasItAndTheDefaultOtherwise()
        {
            CultureInfo previous = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("en-GB");
                Assert.Equal(("en", "GB"), (new LanguageProvider().GetLanguageDetails().Language, new LanguageProvider().GetLanguageDetails().Culture));
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                Assert.Equal("US", new LanguageProvider().GetCulture("en"));
                Assert.Equal(string.Empty, new LanguageProvider().GetCulture("xx"));
            }
            finally
            {
                CultureInfo.CurrentUICulture = previous;
            }
        }

        [Fact]
        public void JsonResourseManagerHelper_ReadsTheLanguagesResourceFile()
        {
            string language = "p012-" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", language);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Strings.json"), "{\"Title\":\"Hello\",\"Count\":3}");
            File.WriteAllText(Path.Combine(folder, "Other.json"), "{\"Title\":\"Other\"}");
            try
            {
                IJsonResourceManager resources = JsonResourseManagerHelper.GetJsonResourseManager(language, "Strings.json");

                Assert.Equal("Hello", resources.GetLocalValue("Title"));
                Assert.Equal("3", resources.GetLocalValue("Count"));
                Assert.Equal(string.Empty, resources.GetLocalValue("Missing"));
                Assert.Equal("Other", JsonResourseManagerHelper.GetJsonResourseManager(language, "Other.json").GetLocalValue("Title"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
