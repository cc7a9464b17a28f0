using System.IO;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// The library's strings, and the root certificate the Azure verification server's chain must
    /// end at (AzureBVServer).
    /// </summary>
    internal static class Resources
    {
        internal const string ManagerStateActive = "Active";
        internal const string ManagerStateInitial = "Initial";
        internal const string ManagerStateStarting = "Starting";
        internal const string ManagerStateStopping = "Stopping";
        internal const string ManagerStateStopped = "Stopped";
        internal const string ManagerStateFailed = "Failed";
        internal const string ManagerStateUnknown = "Unknown";

        internal const string logMsgManagerStateActive = "Manager state changed to Active.";
        internal const string logMsgManagerStateInitial = "Manager state changed to Initial.";
        internal const string logMsgManagerStateStarting = "Manager state changed to Starting.";
        internal const string logMsgManagerStateStopping = "Manager state changed to Stopping.";
        internal const string logMsgManagerStateStopped = "Manager state changed to Stopped.";
        internal const string logMsgManagerStateFailed = "Manager state changed to Failed.";

        // The status word before the code in an event's "Result: <status>. <code>".
        internal const string MEVerificationSuccess = "Success";
        internal const string MEVerificationFailure = "Failure";
        internal const string SCVSuccess = "Success";
        internal const string SCVFailure = "Failure";
        internal const string CveEventLogMessageSuccess = "Success";

        // The code a result gets when its signed result file does not verify
        // (VerificationResult.TamperingDetected).
        internal const string MEVTamperingDetected = "2";

        /// <summary>
        /// DigiCert Global Root G2 (DER), the first root ServerCommunicationConstants pins.
        /// </summary>
        internal static byte[] AzureRoot
        {
            get
            {
                using var stream = typeof(Resources).Assembly.GetManifestResourceStream("AzureRoot.cer");
                using var memory = new MemoryStream();
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
