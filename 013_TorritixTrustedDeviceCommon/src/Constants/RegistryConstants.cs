/*
 * Holds registry key paths, value names and a GUID string; EventQueues spells out the full path
 * beneath the TrustedDevice key rather than a relative subkey name.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class RegistryConstants
    {
        public const string TrustedDevice = @"Software\Torritix\TrustedDevice";
        public const string EventQueues = @"Software\Torritix\TrustedDevice\EventQueues";
        public const string SourceMap = "SourceMap";
        public const string EventName = "name";

        /// <summary>
        /// Three value names that differ only in their trailing digit.
        /// </summary>
        public const string Platinum1 = "Platinum1";
        public const string Platinum2 = "Platinum2";
        public const string Platinum3 = "Platinum3";
        public const string UpgradeCode = @"{0B0C1830-AEDB-481E-A54A-E473DE7DD2A3}";
    }
}
