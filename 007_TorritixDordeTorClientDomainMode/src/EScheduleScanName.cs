namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Schedule scan name used for historical purpose 
/// </summary>
public enum EScheduleScanName
{
    /// <summary>
    /// DriversDownloads is 0 and is the default.
    /// </summary>
    DriversDownloads,
    SystemOptimization,
    HardwareScan
}
