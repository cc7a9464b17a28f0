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

    /// <summary>
    /// The signature check passed.
    /// </summary>
    SUCCESS = Success,

    /// <summary>
    /// A signature check that did not pass, whatever the reason (not signed by an allowed
    /// publisher, or the process or its file could not be read) is one outcome, SignFailed: the
    /// pipe server drops a client whose check returns ERROR.
    /// </summary>
    ERROR = SignFailed,
    FAILED = SignFailed,
    INVALIDFILE = SignFailed,
    ValidateError = SignFailed,

    Success = 0
}
