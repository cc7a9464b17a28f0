/*
 * Final scan results are numbered 0 to 12, and the three remnant members end the list at 10 to 12.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for scan final result.
/// </summary>
public enum EScanFinalResult
{
    CompleteWithFix,
    CompleteWithScan,
    CompleteWithSuccess,
    CompleteWithFailure,
    UserAborted,
    Aborted,
    NotComplete,
    Success,
    Cancelled,
    Error,
    ApplyRemnant,
    RemnantFilesDetected,
    RemnantFilesDeleted
}
