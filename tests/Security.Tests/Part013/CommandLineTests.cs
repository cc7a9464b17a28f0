using System;
using System.IO;
using Microsoft.Win32;
using Stubs.Seams.Registry;
using Torritix.Client.Framework.Security;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.CommandLine;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Helpers;
using Torritix.TrustedDevice.Common.Interfaces;
using Xunit;

namespace Security.Tests.Part013
{
    /// <summary>
    /// The command line and the server choice both read RegistryAccess.Factory, which each test here
    /// sets; the tests of one class do not run in parallel, nor do they with 014's, which set it too.
    /// </summary>
    [Collection(nameof(RegistryAccess))]
    public class CommandLineTests
    {
        private static int Parse(out IBiosAgentConfig config, out IImageCaptureConfig capture, params string[] args)
        {
            RegistryAccess.Factory = new InMemoryRegistryKeyFactory();
            return CommandLineParser.PopulateConfigFromCommandLineArgs(args, null, out config, out capture);
        }

        [Fact]
        public void CommandLine_ReadsNonceExportCaptureAndHeadless()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            string nonceFile = Path.Combine(dir, "nonce");
            File.WriteAllBytes(nonceFile, new byte[] { 1, 2, 3 });
            // A path starting with '/' would be taken for a flag, so the file is named relatively.
            string relative = Path.GetRelativePath(Environment.CurrentDirectory, nonceFile);

            Assert.Equal(ReturnValue.Success, Parse(out var config, out var capture, "-noncefile", relative, "-headless"));
            Assert.Equal("AQID", config.NonceString);
            Assert.True(config.Headless && config.Run && !capture.Run);
            Assert.True(config.Validate());

            Assert.Equal(ReturnValue.Success, Parse(out config, out capture, "-noncestring", "AQID", "-imagecapture", "-exportall", "-export", "out"));
            Assert.Equal("AQID", config.NonceString);
            Assert.False(config.Run);
            Assert.True(capture.Run && capture.ExportAllCapturedImages);
            Assert.Equal("out", capture.ExportCapturePath);

            // Without a nonce a random one of 1024 bytes is made.
            Assert.Equal(ReturnValue.Success, Parse(out config, out _));
            Assert.Equal(1024, Convert.FromBase64String(config.NonceString).Length);
            Assert.False(config.Headless);
        }

        [Fact]
        public void CommandLine_RefusesBadNoncesAndStopsOnHelp()
        {
            string tooLong = Convert.ToBase64String(new byte[CommandLineParser.ArbitrarilyLargeMaxNonceSize + 1]);
            Assert.Equal(ReturnValue.InvalidCommandLineArg, Parse(out var config, out _, "-noncestring", tooLong, "-headless"));
            Assert.Equal(ReturnValue.InvalidCommandLineArg, Parse(out _, out _, "-noncestring", "not base64!"));
            Assert.Equal(ReturnValue.InvalidCommandLineArg, Parse(out _, out _, "-noncefile", "no-such-file"));
            // A refused command line still runs headless, as any given arguments do.
            Assert.True(config.Headless);
            Assert.Equal(ReturnValue.PrintHelpSuccess, Parse(out _, out _, "-help"));
            Assert.Equal("Tampered Result", ReturnValue.DescriptiveMeaning(ReturnValue.TamperedResult));
        }

        [Fact]
        public void BaseUri_PicksTheServerFromTheRegistry()
        {
            var registry = new InMemoryRegistryKeyFactory();
            RegistryAccess.Factory = registry;
            // No key: the first host with the AWS-style names.
            IBVServer server = new BaseUri().GetServer();
            Assert.IsType<AwsBVServer>(server);
            Assert.Equal("https://api.devicesecurity.example", server.ApiUrl);
            Assert.Equal("https://service.devicesecurity.example", server.ServiceUrl);

            using (var key = registry.CreateKey(RegistryConstants.TrustedDevice))
            {
                key.SetValue("BaseUri", 2);
                key.SetValue("ApiSelector", 2);
            }
            server = new BaseUri().GetServer();
            Assert.IsType<AzureBVServer>(server);
            Assert.Equal("https://solution.bios-test.example", server.ApiUrl);
            Assert.NotNull(server.ServiceSslCertVerifier);

            // Out-of-range index and a value of the wrong type fall back to the defaults.
            using (var key = registry.CreateKey(RegistryConstants.TrustedDevice))
            {
                key.SetValue("BaseUri", 9);
                key.SetValue("ApiSelector", "2");
            }
            Assert.Equal("https://api.devicesecurity.example", new BaseUri().GetServer().ApiUrl);
            // An index override skips the registry.
            Assert.Equal("https://api.bios-staging.example", new BaseUri(null, 3).GetServer().ApiUrl);
        }
    }
}
