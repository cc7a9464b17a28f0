/*
 * Lists the states a driver installation can report, numbered upward from 1.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// .NET Version of DordeTor TaskManagement.InstallationStatus enum.
/// </summary>
public enum EDriverInstallationStatus
{
    /// <summary>
    /// The explicit 1 shifts every later member up by one, so Starting is 2, Installed is 9 and
    /// UpdateNoLongerAvailable is 22, and the default value 0 matches no member.
    /// </summary>
    NotStarted = 1,
    Starting,
    Cancelled,
    Cancelling,
    Downloading,
    Downloaded,
    Error,
    Installing,
    Installed,
    InstallError,
    Paused,
    Done,
    Complete,
    RestartRequired,
    Pending,
    Scanning,
    Validating,
    IncorrectBIOSPassword,
    ManualInstallRequired,
    NotApplicable,
    RestartAndTryAgain,
    UpdateNoLongerAvailable
}
