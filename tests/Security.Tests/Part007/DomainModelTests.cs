using System.IO;
using Torritix.DordeTor.Client.DomainModel;
using Xunit;

namespace Security.Tests.Part007
{
    public class FolderPathTests
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "pd");

        [Fact]
        public void GetFolderPath_PutsFeatureFoldersUnderTheRoot_AndNullForUnmappedFeatures()
        {
            Assert.Equal(Path.Combine(Root, "logs", "SoftwareActivity", "ToolKit"), FolderPath.GetFolderPath(EFeaurePath.ToolKit, Root));
            Assert.Equal(Path.Combine(Root, "logs", "HardwareActivity"), FolderPath.GetFolderPath(EFeaurePath.Hardware, Root));
            Assert.Equal(FolderPath.GetFolderPath(EFeaurePath.AddOn, Root), FolderPath.GetFolderPath(EFeaurePath.DownloadsAddons, Root));
            Assert.Null(FolderPath.GetFolderPath(EFeaurePath.SREHashDb, Root));
        }

        [Fact]
        public void SubAgentRemediationAndSrePaths()
        {
            Assert.Equal(Path.Combine(Root, "Torritix", "Bradbury API Sub Agent"), FolderPath.GetSubAgentsPath(ESubAgentsPath.BradburyAPISubAgent, Root));
            Assert.Equal(Path.Combine(Root, "log", "diskmgmt"), FolderPath.GetSARemediationPath(ESaRemediationPath.SosInstallerToolLog, Root));
            Assert.Equal(Path.Combine(Root, "HashDB"), FolderPath.GetSREPath(EFeaurePath.SREHashDb, Root));
            Assert.Null(FolderPath.GetSREPath(EFeaurePath.SRE, Root));
        }

        [Fact]
        public void GetExecutableFilePath_AppendsFrameworkAgentsOnlyWhenMissing()
        {
            var agents = Path.Combine(Root, "frameworkagents");

            Assert.Equal(Path.Combine(agents, "DordeTorInstaller.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.Installer, agents));
            Assert.Equal(Path.Combine(Root, "FrameworkAgents", "DordeTorInstaller.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.Installer, Root));
            Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "FrameworkAgents", "DordeTorInstaller.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.Installer, ""));
            Assert.Equal(Path.Combine(Root, "SRE", "SRE.exe"), FolderPath.GetExecutableFilePath(EFeaurePath.SRE, Root));
        }

        [Fact]
        public void GetToolKitLogs_IsTheSiblingToolkitFolder()
        {
            Assert.EndsWith("Logs", FolderPath.GetToolKitLogs(Root));
            Assert.True(Path.IsPathFullyQualified(FolderPath.GetToolKitLogs(Root)));
        }
    }

    public class DomainModelTests
    {
        [Theory]
        [InlineData("TRUE", "pc-1")]
        [InlineData("1", "default")]
        [InlineData(null, "default")]
        public void GetHostNameByPii_GivesTheDeviceNameOnlyWhenIdentificationIsAllowed(string identification, string expected)
        {
            var device = new DeviceDetails { DeviceName = "pc-1", IdentificationInformation = identification };

            Assert.Equal(expected, device.GetHostNameByPii("default"));
        }

        [Fact]
        public void LogStrings_JoinTheirFieldsInOrder()
        {
            var scan = new ScheduleScan { IsAutoScanEnabled = true, FrequencyType = "Weekly", FrequencyPeriod = 1, FrequencyTime = 10, ScanName = "X" };

            Assert.Equal("True-Weekly-1-10-X--", scan.ToString());
            Assert.Equal("host-dom-user-pw-8080-Manual", new Proxy { ProxyAddress = "host", ProxyDomain = "dom", ProxyUserName = "user", ProxySecretCode = "pw", ProxyPort = 8080, ProxyOption = EProxyOption.Manual }.ToString());
        }
    }
}
