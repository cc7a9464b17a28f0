namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Result files of the hardware diagnostics.
/// </summary>
public enum EHwDiagFileType
{
    FullSysInfo,
    FullSysInfoBase
}
