namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// The values are explicit codes, so 0 (the default) matches no member.
/// </summary>
public enum EFileUploadError
{
    /// <summary>
    /// File Upload error codes
    /// </summary>
    FileSizeExceeded = 5002,
    /// <summary>
    /// Follows FileSizeExceeded with an explicit value that does not depend on order.
    /// </summary>
    UploadFailed = 5003
}
