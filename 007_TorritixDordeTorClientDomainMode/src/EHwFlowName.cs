namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Members are listed in flow step order, from Initialize to TerminateSession, with StepTimeOut
/// last.
/// </summary>
public enum EHwFlowName
{
    /// <summary>
    /// Initializing the client if it is not already done so.
    /// </summary>
    Initialize,

    /// <summary>
    /// Initiate registration if the client is not already registered (can register with RDA or SBRS).
    /// </summary>
    Register,

    /// <summary>
    /// Receive system configuration information as part of this step.
    /// </summary>
    SystemInformation,

    /// <summary>
    /// Receive information about the diagnostic tests to be executed as part of this step.
    /// </summary>
    DiagsInformation,

    /// <summary>
    /// Send a response to the client with the set of diagnostics to be on the system.
    /// </summary>
    SendEnumerationResponseToClient,

    /// <summary>
    /// Run the actual diagnostics as part of this step.
    /// </summary>
    RunDiagnostics,

    /// <summary>
    /// Fetch BSOD information.
    /// </summary>
    GetBSODInfo,

    /// <summary>
    /// Fetch fullsysinfo.cab file.
    /// </summary>
    GetFullSysInfo,

    /// <summary>
    /// Fetch application crash information.
    /// </summary>
    GetAppCrashInfo,

    /// <summary>
    /// Terminate the current client session once all operations are completed.
    /// </summary>
    TerminateSession,

    /// <summary>
    /// Step time out.
    /// </summary>
    StepTimeOut
}
