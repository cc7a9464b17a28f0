using System.Net.Http;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Helpers;
using Xunit;

namespace Security.Tests.Part003
{
    public class SDKLoggerTests
    {
        [Fact]
        public void SDKLogger_WritesOnlyItsLevelToItsFileWithSecretsMasked()
        {
            using var tmp = new TempDir();
            var config = new LogFileClientConfiguration
            {
                FolderPath = tmp.Path,
                WebSvcApiKey = "key1",
                LogFileLogConfig = new LogFileLogConfiguration { LogLevel = SDKLogLevel.None }
            };
            SDKLogger.ConfigureLogger(config);
            Assert.False(Directory.Exists(Path.Combine(tmp.Path, "key1")));

            config.LogFileLogConfig.LogLevel = SDKLogLevel.Error;
            SDKLogger.ConfigureLogger(config);
            try
            {
                SDKLogger.Info("info-line");
                SDKLogger.Error("upload failed", new HttpRequestException("PUT https://store.local/c/b?sv=1&sig=SIGVALUE failed",
                    new Exception("PlatinumHmac: HMACVALUE via http://user:PROXYPASS@proxy.local:8080")));
            }
            finally
            {
                SDKLogger.Dispose();
            }

            var text = File.ReadAllText(Directory.GetFiles(Path.Combine(tmp.Path, "key1", "Log"), "LogFileLog_*.log").Single());
            Assert.Contains("upload failed", text);
            Assert.Contains("sig=***", text);
            Assert.DoesNotContain("info-line", text);
            Assert.DoesNotContain("SIGVALUE", text);
            Assert.DoesNotContain("HMACVALUE", text);
            Assert.DoesNotContain("PROXYPASS", text);
        }
    }
}
