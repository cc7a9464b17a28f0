/*
 * Defines integer status codes 0 to 12 for the command-line layer and maps each to a readable
 * label.
 */
namespace Torritix.TrustedDevice.Common.CommandLine
{
    /// <summary>
    /// The codes are plain int constants rather than an enum, so callers return and compare them as
    /// ordinary integers.
    /// </summary>
    public class ReturnValue
    {
        public const int Success = 0;
        public const int FailedResult = 1;
        public const int TamperedResult = 2;
        public const int UnknownError = 3;
        public const int InvalidCommandLineArg = 4;
        public const int InsufficientPrivileges = 5;
        public const int InternalError = 6;
        public const int ServerResponseError = 7;
        public const int DriverError = 8;
        public const int InvalidBiosDataError = 9;
        public const int PrintHelpSuccess = 10;
        public const int PlatformNotSupportedError = 11;
        public const int ServiceError = 12;

        /// <summary>
        /// Matches on the exact value. Any number outside 0 to 12, such as -1 or 13, yields
        /// "UNKNOWN", which differs from the "Unknown Error" label for 3.
        /// </summary>
        public static string DescriptiveMeaning(int retVal)
        {
            switch (retVal)
            {
                case Success: return "Success";
                case FailedResult: return "Failed Result";
                case TamperedResult: return "Tampered Result";
                case UnknownError: return "Unknown Error";
                case InvalidCommandLineArg: return "Invalid Command Line Argument";
                case InsufficientPrivileges: return "Insufficient Privileges";
                case InternalError: return "Internal Error";
                case ServerResponseError: return "Server Response Error";
                case DriverError: return "Driver Error";
                case InvalidBiosDataError: return "Invalid BIOS Data Error";
                case PrintHelpSuccess: return "Print Help Success";
                case PlatformNotSupportedError: return "Platform Not Currently Supported";
                case ServiceError: return "Service Error";
                default: return "UNKNOWN";
            }
        }
    }
}
