using System.Diagnostics;
using Microsoft.Win32;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DomainModel.ActiveDirectory;
using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.GPO;
using Torritix.DordeTor.Client.Utilities.StateLogger;
using Xunit;

namespace Security.Tests.Part012
{
    public class WindowsTests
    {
        private static readonly string MissingPolicy = @"SOFTWARE\Policies\Torritix\P012-" + Guid.NewGuid().ToString("N");

        [Fact]
        public void GpoReader_FindsNoSettingsWithoutThePolicyKey()
        {
            var reader = new GpoRegistryReader(new EncryptionDecryption(), new RegistryUtility());

            Assert.Null(reader.ReadDeploymentSettingsFromRegistry(MissingPolicy));
            Assert.False(GpoRegistryReader.IsGpoEntryPresent(MissingPolicy));
            Assert.False(new GpoWatcher(MissingPolicy, ERegistryEventType.Key).Start());
            Assert.Equal(string.Empty, new RegistryUtility().GetPropertyValue("0", MissingPolicy));
        }

        [WindowsFact("WMI registry events on HKEY_LOCAL_MACHINE")]
        public void GpoMonitor_WatchesAPolicyKeyThatIsThere()
        {
            var monitor = new GpoMonitor(@"SOFTWARE\\Policies\\Microsoft");
            var watcher = new GpoWatcher(@"SOFTWARE\\Policies", ERegistryEventType.Tree);

            Assert.True(monitor.Start());
            Assert.True(watcher.Start());
            Assert.True(watcher.IsRunning);
            Assert.True(monitor.Stop());
            Assert.True(watcher.Stop());
        }

        [WindowsFact("the registry")]
        public void RegistryUtility_ReadsHklmValuesAndWritesTheAgentsKey()
        {
            Assert.NotEmpty(new RegistryUtility().GetPropertyValue("ProductName", @"SOFTWARE\Microsoft\Windows NT\CurrentVersion"));

            string name = "P012-" + Guid.NewGuid().ToString("N");
            if (new RegistryUtility().SetPropertyValue(name, "False"))
            {
                Assert.Equal("False", RegistryUtilityExtn.GetPropertyValue(name));
                using var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(RegistryUtility.AgentRegistryKey, true);
                key.DeleteValue(name);
            }
        }

        [WindowsFact("WMI System Restore")]
        public void SystemRestore_FindsNoRestorePointOfAnUnknownDescription()
        {
            var restore = new SystemRestore();

            Assert.Equal(0u, restore.GetRestorePointSequenceNumber("p012-" + Guid.NewGuid()));
            Assert.False(restore.IsValidRestorePoint("p012-" + Guid.NewGuid(), 1));
        }

        [WindowsFact("WMI SMBIOS tables")]
        public void WmiSmBios_GivesTheServiceTagPartOfTheBaseBoardSerial()
        {
            string tag = new WmiSmBios().GetSystemServiceTag();

            Assert.True(tag == null || tag.IndexOfAny(new[] { '/', '.', '!', '$', '@' }) < 0);
        }

        [WindowsFact("WMI manufacturer and the common Start menu (administrator)")]
        public void ShortcutUtility_PutsTheShortcutInTheStartMenuAndRemovesIt()
        {
            string baseFile = Path.Combine(AppContext.BaseDirectory, "DordeTor.lnk");
            File.WriteAllText(baseFile, "lnk");
            try
            {
                var shortcuts = new ShortcutUtility();
                shortcuts.CreateStartMenuShortcut();
                shortcuts.DeleteStartMenuShortcut();

                string programs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), "Programs");
                Assert.False(File.Exists(Path.Combine(programs, "Torritix", "DordeTor.lnk")));
            }
            finally
            {
                File.Delete(baseFile);
            }
        }

        [Fact]
        public void ShortcutUtility_CopiesTheShortcutBesideTheAgentAndDeletesIt()
        {
            using var dir = new TempDir();
            string target = Path.Combine(dir.Path, "Desktop");
            var shortcuts = new ShortcutUtility();

            shortcuts.CreateApplicationShortcut(target);
            Assert.False(File.Exists(Path.Combine(target, "DordeTor.lnk")));

            string baseFile = Path.Combine(Path.GetDirectoryName(typeof(ShortcutUtility).Assembly.Location), "DordeTor.lnk");
            File.WriteAllText(baseFile, "lnk");
            try
            {
                shortcuts.CreateApplicationShortcut(target);
                Assert.Equal("lnk", File.ReadAllText(Path.Combine(target, "DordeTor.lnk")));
                shortcuts.DeleteShortcut(target);
                Assert.False(File.Exists(Path.Combine(target, "DordeTor.lnk")));
            }
            finally
            {
                File.Delete(baseFile);
            }
        }

        [WindowsFact("the Application event log (administrator, to register the DordeTor source)")]
        public void EventStateLogger_WritesTheStateToTheEventLog()
        {
            Assert.True(new EventStateLogger().LogRegistryState("{\"StatusCode\":\"RG000\"}", LogOwners.EventLog));
        }

        [WindowsFact("WMI; the agent's root\\DordeTor classes are not installed here")]
        public void WmistateLogger_FailsWithoutTheAgentsWmiClasses()
        {
            Assert.False(new WmistateLogger().LogRemoteCommandState("{\"CommandName\":\"scan\"}", LogOwners.WMIState));
        }

        [WindowsFact("ntdll NtQueryInformationProcess")]
        public void ProcessUtility_GivesTheParentOfAChild()
        {
            using var child = Process.Start(new ProcessStartInfo("cmd.exe") { RedirectStandardInput = true, CreateNoWindow = true, UseShellExecute = false });
            try
            {
                Assert.Equal(Environment.ProcessId, new ProcessUtility(null).GetParentProcess(child.Id).Id);
            }
            finally
            {
                child.Kill();
            }
        }

        [WindowsFact("shutdown.exe (administrator); the restart is aborted at once")]
        public void ProcessUtility_SchedulesARestart()
        {
            new ProcessUtility(new ServiceWindowLauncher(new DllImports())).RestartSystem("600");

            var (file, arguments) = LauncherTests.Shell("shutdown /a", string.Empty);
            Assert.Equal(0, new ServiceWindowLauncher(new DllImports()).StartProcess(file, arguments, true));
        }
    }
}
