/*
 * Fixed unsigned 32-bit request codes, written in decimal and passed as they are. Each value must
 * stay exactly as the receiving side defines it, so none may be renumbered or derived.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class IoctlCodes
    {
        public const uint GetLogFileData = 2155438880;
        public const uint KeyExchange = 2155454867;
        public const uint SetMetadataKey = 2155454871;
        public const uint WriteEventEntry = 2155454887;
        public const uint GetLogMetadata = 2155438491;
        public const uint GetLogMetadataEx = 2155438507;
        public const uint SetLogMetadata = 2155454879;
        public const uint SetLogMetadataEx = 2155454895;
        public const uint UpdateLogMetadata = 2155454899;
        public const uint EvaluateLogFileRetention = 2155454903;
    }
}
