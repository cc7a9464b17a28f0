namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Return values.
/// </summary>
public enum EReturnCode
{
    /// <summary>
    /// Success is declared last but is 0, the default; Unknown is -1.
    /// </summary>
    Unknown = -1,
    SignFailed = 1,
    AccessDenied = 5,
    Success = 0
}
