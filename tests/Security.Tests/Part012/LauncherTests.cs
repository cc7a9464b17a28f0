using Torritix.DordeTor.Client.SecurityHelper;
using Torritix.DordeTor.Client.Utilities;
using Torritix.DordeTor.Client.Utilities.AddOnUtility;
using Xunit;

namespace Security.Tests.Part012
{
    public class LauncherTests
    {
        private static readonly ServiceWindowLauncher Launcher = new ServiceWindowLauncher(new DllImports());

        /// <summary>The shell and arguments that run one command line.</summary>
        internal static (string File, string Arguments) Shell(string windows, string unix)
            => OperatingSystem.IsWindows() ? ("cmd.exe", "/c " + windows) : ("/bin/sh", "-c \"" + unix + "\"");

        [Fact]
        public void LaunchProcessAndReadStdOutput_GivesTheOutputErrorAndExitCode()
        {
            var (file, arguments) = Shell("echo out& echo err 1>&2& exit 4", "echo out; echo err >&2; exit 4");
            var launch = new LaunchProcessArguments { ExePath = file, Arguments = arguments };

            Assert.True(Launcher.LaunchProcessAndReadStdOutput(launch));

            Assert.Equal(("out", "err", "4"), (launch.Output.Trim(), launch.Error.Trim(), launch.ExitCode));
        }

        [Fact]
        public void StartProcess_GivesTheExitCodeWhenItWaitsZeroWhenItDoesNotAndMinusOneWhenNothingStarts()
        {
            using var dir = new TempDir();
            var (file, arguments) = Shell("exit 3", "exit 3");
            string marker = Path.Combine(dir.Path, "started");
            var (touchFile, touchArguments) = Shell($"echo x> \"{marker}\"", $"touch '{marker}'");

            Assert.Equal(3, Launcher.StartProcess(file, arguments, true));
            Assert.Equal(0, Launcher.StartProcess(touchFile, touchArguments, false, null, dir.Path));
            Assert.True(SpinWait.SpinUntil(() => File.Exists(marker), TimeSpan.FromSeconds(10)));
            Assert.Equal(-1, Launcher.StartProcess(Path.Combine(dir.Path, "none.exe"), string.Empty, true));
        }

        [Fact]
        public void LaunchProcessAndReadStdOutput_ReportsAProgramThatCannotStart()
        {
            var launch = new LaunchProcessArguments { ExePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) };

            Assert.False(Launcher.LaunchProcessAndReadStdOutput(launch));
            Assert.NotEqual(0, launch.ErrorCode);
        }

        [Fact]
        public void ScriptUtilityProvider_LaunchesThroughTheLauncherAndGivesItsExitCode()
        {
            var (file, arguments) = Shell("exit 5", "exit 5");

            Assert.Equal((true, 5), ScriptUtilityProvider.LaunchProcessInUserContext(file, arguments, true, Launcher));
            Assert.Equal((false, -1), ScriptUtilityProvider.LaunchProcessInUserContext(file, arguments, true, null));
            Assert.Equal(5, ScriptUtilityProvider.StartProcess(file, arguments, true, Launcher));
        }

        [Fact]
        public void ApplicationUtility_DoesNotLaunchAHelperWhoseCertificateIsNotValid()
        {
            using var dir = new TempDir();
            string marker = Path.Combine(dir.Path, "launched");
            dir.File("Torritix.DordeTor.Client.UIHelper.exe", "#!/bin/sh\ntouch \"" + marker + "\"\n");
            var utility = new ApplicationUtility(Launcher, new CertificateUtility(), new RegistryUtility());

            Assert.Equal(Tuple.Create("Error", false), utility.LaunchUIHelper(dir.Path, string.Empty));
            Assert.False(File.Exists(marker));
        }
    }
}
