namespace Torritix.RPC.Transport.Helpers
{
    /// <summary>
    /// Trace event ids of the pipe security outcomes (a peer accepted or refused, a stream not
    /// connected); distinct from <see cref="PipeTransportTraceEvent"/> and <see cref="TraceSourceErrorEventId"/>.
    /// </summary>
    public enum InformationalTraceEvent
    {
        PipeSecurityHelperSuccessfullyValidatedPipeClient = 200,
        PipeSecurityHelperSuccessfullyValidatedPipeServer,
        PipeSecurityHelperInvalidCertificateOnPipeClient,
        PipeSecurityHelperInvalidCertificateOnPipeServer,
        PipeSecurityHelperPassedInStreamNotConnected,
        PipeSecurityHelperValidateProcInvalidProcessId,
        UnauthorizedProcess
    }
}
