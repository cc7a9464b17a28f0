using System.Collections.Specialized;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Torritix.Pla.LogFile.Capture.SDK.Helpers;
using Xunit;

namespace Security.Tests.Part003
{
    public class HelpersTests
    {
        [Fact]
        public void GenerateHmac_SignsTheSortedPairsLeavingOutTheHmacKey()
        {
            var hmac = HmacHelper.GenerateHmac("s3cret", new NameValueCollection { { "b", "2" }, { "HMAC", "x" }, { "a", "1" } });

            using var expected = new HMACSHA512(Encoding.UTF8.GetBytes("s3cret"));
            Assert.Equal(Convert.ToBase64String(expected.ComputeHash(Encoding.UTF8.GetBytes("a=1|b=2"))), hmac);
        }

        [Fact]
        public void SecureRandom_StaysInItsBoundsAcrossRefillsAndRefusesReversedOnes()
        {
            using var random = new SecureRandom();

            var values = Enumerable.Range(0, 600).Select(_ => random.Next(5, 9)).ToList();

            Assert.All(values, v => Assert.InRange(v, 5, 8));
            Assert.True(values.Distinct().Count() > 1);
            Assert.Equal(7, random.Next(7, 7));
            Assert.Throws<ArgumentOutOfRangeException>(() => random.Next(9, 5));
            Assert.Equal(24, HmacHelper.MakeRandomString().Length);
            Assert.NotEqual(HmacHelper.MakeRandomString(), HmacHelper.MakeRandomString());
        }

        [Fact]
        public void SecureFileHelper_WritesInRealFoldersRefusesLinkedParentsAndReplacesALinkedFolder()
        {
            using var tmp = new TempDir();
            var dir = SecureFileHelper.CreateSecureDirectory(Path.Combine(tmp.Path, "a", "b"));
            SecureFileHelper.WriteAllTextSecure(Path.Combine(dir.FullName, "f.txt"), "hello");
            var link = Path.Combine(tmp.Path, "link");
            Directory.CreateSymbolicLink(link, dir.FullName);

            Assert.Equal("hello", File.ReadAllText(Path.Combine(dir.FullName, "f.txt")));
            Assert.Throws<InvalidOperationException>(() => SecureFileHelper.CreateSecureDirectory(Path.Combine(link, "sub")));
            Assert.Throws<InvalidOperationException>(() => SecureFileHelper.CreateSecureFile(Path.Combine(link, "g.txt")));

            var replaced = SecureFileHelper.CreateSecureDirectory(link);
            Assert.False(replaced.Attributes.HasFlag(FileAttributes.ReparsePoint));
            Assert.True(File.Exists(Path.Combine(dir.FullName, "f.txt")));
        }

        [Fact]
        public void ValidateDirectory_RefusesAnEmptyTreeAndFilesWithoutExtension()
        {
            using var tmp = new TempDir();
            Directory.CreateDirectory(Path.Combine(tmp.Path, "sub"));
            Assert.Throws<InvalidOperationException>(() => SecureFileHelper.ValidateDirectory(tmp.Path));

            File.WriteAllText(Path.Combine(tmp.Path, "sub", "a.log"), "x");
            Assert.True(SecureFileHelper.ValidateDirectory(tmp.Path));

            File.WriteAllText(Path.Combine(tmp.Path, "noext"), "x");
            Assert.Throws<InvalidOperationException>(() => SecureFileHelper.ValidateDirectory(tmp.Path));
        }

        [Fact]
        public void GetCompressedXmlFile_GzipsTheParsedXmlAndGivesNullForAMissingFile()
        {
            using var tmp = new TempDir();
            var path = Path.Combine(tmp.Path, "p.xml");
            File.WriteAllText(path, "<?xml version=\"1.0\"?>\n<a>\n  <b>1</b>\n</a>");

            using var unzip = new GZipStream(new MemoryStream(FileHelper.GetCompressedXmlFile(path)), CompressionMode.Decompress);
            var doc = new XmlDocument();
            doc.Load(path);

            Assert.Equal(doc.OuterXml, new StreamReader(unzip).ReadToEnd());
            Assert.Null(FileHelper.GetCompressedXmlFile(Path.Combine(tmp.Path, "none.xml")));
        }

        [Fact]
        public void DeviceApplicationId_KeepsTheStoredGuidAndReplacesABadOne()
        {
            using var tmp = new TempDir();
            var path = Path.Combine(tmp.Path, "id", "app.id");

            var first = FileHelper.GetDeviceApplicationIdFromFile(path);
            Assert.NotEqual(Guid.Empty, first);
            Assert.Equal(first, FileHelper.GetDeviceApplicationIdFromFile(path));

            File.WriteAllText(path, "not a guid");
            var second = FileHelper.GetDeviceApplicationIdFromFile(path);
            Assert.NotEqual(first, second);
            Assert.Equal(second.ToString(), File.ReadAllText(path));
        }

        [Fact]
        public void DeleteEmptyFolders_RemovesOnlyEmptyDatedFoldersFromBeforeToday()
        {
            using var tmp = new TempDir();
            string Folder(string name) => Directory.CreateDirectory(Path.Combine(tmp.Path, name)).FullName;
            var old = DateTime.UtcNow.AddDays(-3).ToString("MMddyyyy");
            var oldEmpty = Folder(old);
            var oldFull = Folder(DateTime.UtcNow.AddDays(-4).ToString("MMddyyyy"));
            File.WriteAllText(Path.Combine(oldFull, "a.log"), "x");
            var today = Folder(DateTime.UtcNow.ToString("MMddyyyy"));
            var other = Folder("logs");

            FileHelper.DeleteEmptyFolders(tmp.Path);

            Assert.False(Directory.Exists(oldEmpty));
            Assert.True(Directory.Exists(oldFull) && Directory.Exists(today) && Directory.Exists(other));
        }

        [Fact]
        public void ToLogFileMetadata_CarriesTheDeviceAndMarksAMissingUploadTime()
        {
            var config = new LogFileClientConfiguration { WebSvcApiKey = "key1", ClientAppVersion = "1.0" };
            var device = new DeviceProfile { SerialNumber = "SN1", Model = "M1", OsProfile = new OsProfile { GeoId = "244", OsVersion = "10.0" } };

            var meta = ProfileAdapters.ToLogFileMetadata(config, "FC", device, "sum", null, "Direct", 10, 5, "TXT", 0);

            Assert.Equal(("key1", "SN1", "M1", "244", "10.0"), (meta.ApplicationKey, meta.SerialNumber, meta.Model, meta.GeoID, meta.OsVersion));
            Assert.Equal(("GZIP", "10", "5", "NA"), (meta.CompressionType, meta.FileSizeInBytes, meta.UFileSize, meta.DirectUploadTimeInMS));
            Assert.Throws<PreconditionException>(() => ProfileAdapters.ToLogFileMetadata(config, "FC", null, "sum", null, "Direct", 10, 5, "TXT", 0));
        }

        [Fact]
        public void MakeEndpointClient_RefusesAProxyWithoutAddressAndLeavesOutEmptyHeaders()
        {
            Assert.Throws<ProxySettingException>(() => MakeClientHelper.MakeEndpointClient("http://localhost/", "key1", 5, new ProxySettings { Username = "u" }));

            using var client = MakeClientHelper.MakeEndpointClient("http://localhost/", "key1", 5, null, token: "t1");

            Assert.Equal("key1", client.DefaultRequestHeaders.GetValues("AuthorizationKey").Single());
            Assert.Equal("t1", client.DefaultRequestHeaders.GetValues("Token").Single());
            Assert.False(client.DefaultRequestHeaders.Contains("Hmac"));
            Assert.Equal(TimeSpan.FromSeconds(5), client.Timeout);
        }

        [Fact]
        public void ProxyExceptionHandler_MapsAProxyFailureRethrowsOtherHttpFailuresAndLetsTheRestPass()
        {
            var proxyFailure = new AggregateException(new HttpRequestException("send failed", new System.Net.WebException("proxy", System.Net.WebExceptionStatus.ProxyNameResolutionFailure)));
            Assert.Throws<ProxySettingException>(() => InternetProxyExceptionHandler.CheckForAndThrowProxySettingsException(new ProxySettings(), proxyFailure));
            Assert.Throws<ProxySettingException>(() => InternetProxyExceptionHandler.CheckForAndThrowProxySettingsException(new ProxySettings(), proxyFailure.InnerException));

            var failure = new AggregateException(new HttpRequestException("Service Unavailable"));

            Assert.Same(failure, Assert.Throws<AggregateException>(() => InternetProxyExceptionHandler.CheckForAndThrowProxySettingsException(new ProxySettings(), failure)));
            InternetProxyExceptionHandler.CheckForAndThrowProxySettingsException(new ProxySettings(), new IOException("disk full"));
        }
    }
}
