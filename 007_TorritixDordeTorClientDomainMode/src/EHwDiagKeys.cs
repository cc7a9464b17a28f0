namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum representation of keys in hardware diagnostic event messages.
/// </summary>
public enum EHwDiagKeys
{
    /// <summary>
    /// Members name keys in hardware diagnostic event messages; renaming one changes the key text.
    /// </summary>
    Message,
    FullResultsLocation,
    FilteredResultsLocation,
    /// <summary>
    /// CurrValue and MaxValue are spelled the same as in EDriversDownload.
    /// </summary>
    CurrValue,
    MaxValue,
    Type,
    TestsCompleted,
    TestsRunning,
    CurrentTask,
    Result,
    Duration,
    ParentPID,
    Scripts,
    ResultKey,
    IsRemediationAvailable,
    HardwareErrorCodeList,
    IsFailureDetected,
    HwFailureType
}
