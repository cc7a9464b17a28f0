namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// File upload events via Hardware Diagnostics.
/// </summary>
public enum EFileUploadStatus
{
    /// <summary>
    /// None is 0 and means no upload has been reported.
    /// </summary>
    None,
    InProgress,
    Error,
    Success
}
