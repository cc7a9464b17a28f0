/*
 * Builds the agent and image-capture configurations from command-line arguments. Handlers are
 * registered on a Parser, and each writes into temporary config objects through closures; they
 * fire in the order their flags appear. After parsing, a missing nonce is replaced by a random
 * one, and on any outcome other than plain success the agent config is reset. Both configs come
 * back through out parameters and the status code through the return value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Torritix.TrustedDevice.Common.DataObjects;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.CommandLine
{
    public class CommandLineParser
    {
        public const string HeadlessCommandLineFlag = "headless";
        public const string NonceFileCommandLineFlag = "noncefile";
        public const string NonceStringCommandLineFlag = "noncestring";
        public const string ExportCapturesToPathCommandLineFlag = "export";
        public const string ExportAllCapturesCommandLineFlag = "exportall";
        public const string ImageCaptureCommandLineFlag = "imagecapture";

        /// <summary>
        /// Upper bound in bytes for nonces read from a file or decoded from Base64, and also the
        /// exact length of a generated nonce.
        /// </summary>
        public const int ArbitrarilyLargeMaxNonceSize = 1024;

        public static int PopulateConfigFromCommandLineArgs(
            string[] args,
            ILogHelper logerHelper,
            out IBiosAgentConfig config,
            out IImageCaptureConfig captureConfig)
        {
            var tempConfig = new BiosAgentConfig(logerHelper);
            var tempCaptureConfig = new ImageCaptureConfig();

            Parser p = new Parser();

            ////////////////////////
            // noncefile
            // - Read in nonce from file
            // - Could use the following for .NET 4.5: System.IO.File.ReadAllBytes()
            p.AddValueArgument(
                NonceFileCommandLineFlag,
                "Use the nonce in the specified command line",
                (value) =>
                {
                    try
                    {
                        // FileMode.Open throws if the file is absent, and that error is wrapped
                        // below as an ArgumentException.
                        using (FileStream fileStream = File.Open(value, FileMode.Open, FileAccess.Read))
                        {
                            // A 1025-byte file is rejected, while exactly 1024 bytes is accepted.
                            if (fileStream.Length > ArbitrarilyLargeMaxNonceSize)
                            {
                                throw new ArgumentException(
                                    $"Nonce file is too large: {fileStream .Length}");
                            }

                            byte[] nonce = new byte[fileStream.Length];
                            // The raw bytes are stored Base64-encoded, the same form the
                            // noncestring flag takes. An empty file reads 0 bytes and leaves
                            // NonceString unset, so a random nonce is generated after parsing.
                            if (fileStream.Read(nonce, 0, nonce.Length) > 0)
                            {
                                tempConfig.NonceString = Convert.ToBase64String(nonce);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        logerHelper?.LogException(
                            "Caught exception processing Nonce argument",
                            e);

                        // ArgumentException is rethrown unchanged and anything else is wrapped, so
                        // the catch around ProcessArgs sees every failure.
                        if (e is ArgumentException)
                        {
                            throw;
                        }

                        throw new ArgumentException(
                            $"Caught invalid nonce file: {e.Message}",
                            e);
                    }
                });

            ////////////////////////
            // noncestring
            // - String is presumed base64 encoded
            p.AddValueArgument(
                NonceStringCommandLineFlag,
                "Use the nonce specified by the Base64 string",
                (value) =>
                {
                    try
                    {
                        // Decoding only validates the text: a FormatException is wrapped below,
                        // and the original string, not the decoded bytes, is stored.
                        var nonce = Convert.FromBase64String(value);

                        // The limit applies to decoded bytes, so the largest accepted nonce of
                        // 1024 bytes is 1368 Base64 characters.
                        if (nonce.Length > ArbitrarilyLargeMaxNonceSize)
                        {
                            throw new ArgumentException(
                                $"Nonce string is too large: {nonce.Length}");
                        }

                        tempConfig.NonceString = value;
                    }
                    catch (Exception e)
                    {
                        logerHelper?.LogException(
                            "Caught exception processing Nonce argument",
                            e);

                        if (e is ArgumentException)
                        {
                            throw;
                        }

                        throw new ArgumentException(
                            $"Caught invalid nonce string: {e.Message}",
                            e);
                    }
                });

            ////////////////////////
            // Export
            // - requires a path be specified
            // - will also set run to false
            p.AddValueArgument(
                ExportCapturesToPathCommandLineFlag,
                "Image Capture Only: Export latest stored image to the specified path",
                (value) =>
                {
                    tempCaptureConfig.ExportCapturePath = value;

                    // Need to temporarily set run to false because a valid path was specified
                    tempConfig.Run = false;
                });

            // headless option
            p.AddNoValueArgument(
                HeadlessCommandLineFlag,
                "Runs application without a GUI (does not open browser with result)",
                () => tempConfig.Headless = true);

            ////////////////////////
            // Export all captures
            // - does not require a path be specified
            // - will also set run to false
            p.AddNoValueArgument(
                ExportAllCapturesCommandLineFlag,
                "Image Capture Only: Exports all stored images instead of the latest",
                () =>
                {
                    tempCaptureConfig.ExportAllCapturedImages = true;

                    tempConfig.Run = false;
                });

            ////////////////////////
            // Image Capture
            // - does not require a path be specified
            // - will also set run to false
            p.AddNoValueArgument(
                ImageCaptureCommandLineFlag,
                "Run BIOS image capture instead of BIOS verification",
                () =>
                {
                    // Image capture replaces verification. Reset on failure only touches the agent
                    // config, so capture Run stays set even then.
                    tempConfig.Run = false;
                    tempCaptureConfig.Run = true;
                });

            int retVal;

            try
            {
                // Handlers run inside this call. An ArgumentException from a handler, or from the
                // parser on an unknown flag or missing value, stops parsing and lands in the catch
                // below.
                p.ProcessArgs(args, out bool wasHelpPrinted);

                ////////////////////////
                // If nonce wasn't passed in then generate a random one and use that
                if (tempConfig.NonceString == null)
                {
                    // 1024 random bytes become a 1368-character Base64 string.
                    RandomNumberGenerator gen = RandomNumberGenerator.Create();

                    byte[] nonce = new byte[ArbitrarilyLargeMaxNonceSize];
                    gen.GetBytes(nonce);

                    tempConfig.NonceString = Convert.ToBase64String(nonce);
                }

                // A help request yields PrintHelpSuccess even when valid flags accompany it.
                retVal = wasHelpPrinted ? ReturnValue.PrintHelpSuccess : ReturnValue.Success;
            }
            catch (ArgumentException e)
            {
                logerHelper?.LogException("Caught argument exception in command line parser", e);

                retVal = ReturnValue.InvalidCommandLineArg;
            }

            // PrintHelpSuccess also reaches this branch, so help resets the agent config just as
            // an invalid argument does.
            if (retVal != ReturnValue.Success)
            {
                // After the reset, headless is forced on whenever any argument was given, and off
                // for a null or empty array.
                tempConfig.Reset();

                // We want to run headless if cmd line args are entered we could not use
                tempConfig.Headless = ((args != null) && (args.Length > 0));
            }

            config = tempConfig;
            captureConfig = tempCaptureConfig;

            return retVal;
        }
    }
}
