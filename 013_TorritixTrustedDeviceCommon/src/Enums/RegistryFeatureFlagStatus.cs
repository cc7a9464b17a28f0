namespace Torritix.TrustedDevice.Common.Enums;

/// <summary>
/// DTD feature flags
/// </summary>
public enum RegistryFeatureFlagStatus
{
    /// <summary>
    /// Status flag is disabled.
    /// </summary>
    Disabled, 
    
    /// <summary>
    /// Status flag is enabled.
    /// </summary>
    Enabled,

    /// <summary>
    /// Status flag not found in registry. Will evaluate to default value.
    /// </summary>
    Default
}
