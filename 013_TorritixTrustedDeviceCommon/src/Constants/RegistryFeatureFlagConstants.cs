/*
 * Registry key path and value name read for the auto-update feature flag.
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public class RegistryFeatureFlagConstants
    {
        public const string AutoUpdateKeyPath = @"Software\Torritix\TrustedDevice";
        public const string AutoUpdateKeyName = "AU";
    }
}
