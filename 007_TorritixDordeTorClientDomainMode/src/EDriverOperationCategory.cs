namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Types of operations constisting category in DSET, DBA, DBD Messages.
/// </summary>
public enum EDriverOperationCategory
{
    /// <summary>
    /// Any operation related to category not available in EDriverOperationCategory.
    /// </summary>
    Other,

    /// <summary>
    /// Fetching a driver package for a defined Product Id.
    /// </summary>
    Scan,

    /// <summary>
    /// Driver download operation. e.g.: DSET_DownloadRequest, DBD_FILEPROGRESS etc.
    /// </summary>
    Download,

    /// <summary>
    /// Driver installation operation. e.g.: DSET_Installation, DBA_INSTALLER_EVENT etc.
    /// </summary>
    Install
}
