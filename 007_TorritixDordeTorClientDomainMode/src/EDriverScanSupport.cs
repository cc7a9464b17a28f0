namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates the type of driver scan supported on the device.
/// </summary>
public enum EDriverScanSupport
{
    /// <summary>
    /// BDB is 0 and is therefore the default, not NotSupported.
    /// </summary>
    BDB,
    NotSupported
}
