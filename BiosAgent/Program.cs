using System;
using Stubs.Seams.Registry;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.CommandLine;
using Torritix.TrustedDevice.Common.Helpers;

namespace Torritix.TrustedDevice.BiosAgent
{
    /// <summary>
    /// The BIOS-verification agent's console start: reads the command line with the agent's own
    /// parser and prints what it chose. The verification and the image capture themselves are done
    /// by the agent's plug-ins, which its host loads; they are not in this code.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Off Windows there is no registry: the agent's settings are read from an empty one
            // held in memory, so the defaults apply.
            if (!OperatingSystem.IsWindows())
            {
                RegistryAccess.Factory = new InMemoryRegistryKeyFactory();
            }

            var logHelper = new LogHelper();
            int code = CommandLineParser.PopulateConfigFromCommandLineArgs(args, logHelper, out var config, out var captureConfig);

            if (code == ReturnValue.Success && !config.Validate())
            {
                code = ReturnValue.InvalidCommandLineArg;
            }

            if (code == ReturnValue.Success)
            {
                if (config.Run)
                {
                    Console.WriteLine($"BIOS verification: server {config.BVServer.ApiUrl}, service {config.BVServer.ServiceUrl}, headless {config.Headless}");
                }

                if (captureConfig.Run)
                {
                    Console.WriteLine("BIOS image capture");
                }

                if (captureConfig.ExportCapturePath != null)
                {
                    Console.WriteLine($"Export the latest captured image to {captureConfig.ExportCapturePath}");
                }

                if (captureConfig.ExportAllCapturedImages)
                {
                    Console.WriteLine("Export all captured images");
                }
            }

            Console.WriteLine(ReturnValue.DescriptiveMeaning(code));
            return code;
        }
    }
}
