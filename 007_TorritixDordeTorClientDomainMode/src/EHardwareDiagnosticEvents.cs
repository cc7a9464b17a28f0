namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Hardware diagnostic message event types.
/// </summary>
public enum EHardwareDiagnosticEvents
{
    /// <summary>
    /// OnHWDiagProgress event.
    /// </summary>
    OnHWDiagProgress
}
