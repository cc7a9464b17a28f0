using System.IO;
using Torritix.TrustedDevice.BiosAgent;
using Xunit;

namespace Security.Tests.BiosAgent
{
    [CollectionDefinition("Console and registry", DisableParallelization = true)]
    public class ConsoleAndRegistryCollection
    {
    }

    [Collection("Console and registry")]
    public class ProgramTests
    {
        private static (int Code, string Output) Run(params string[] args)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return (Program.Main(args), output.ToString());
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        [Fact]
        public void Main_PrintsTheVerificationServerForAHeadlessRun()
        {
            var (code, output) = Run("-headless", "-noncestring", "QUJDRA==");

            Assert.Equal(0, code);
            Assert.Contains("server https://api.devicesecurity.example", output);
            Assert.Contains("headless True", output);
            Assert.EndsWith("Success" + Environment.NewLine, output);
        }

        [Fact]
        public void Main_PrintsTheCaptureAndExportChoices()
        {
            Assert.Contains("BIOS image capture", Run("-imagecapture").Output);
            Assert.Contains("Export the latest captured image to out", Run("-export", "out").Output);
            Assert.DoesNotContain("BIOS verification:", Run("-exportall").Output);
        }

        [Theory]
        [InlineData(10, "-help")]
        [InlineData(4, "-bogus")]
        public void Main_StopsOnHelpAndOnAnUnknownFlag(int expected, params string[] args)
        {
            var (code, output) = Run(args);

            Assert.Equal(expected, code);
            Assert.Contains("Usage:", output);
            Assert.DoesNotContain("BIOS verification:", output);
        }
    }
}
