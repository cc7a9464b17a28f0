namespace Torritix.RPC.Transport.Helpers
{
    /// <summary>
    /// Trace event ids of the pipe security failures; they follow the ids of
    /// <see cref="TraceSourceErrorEventId"/>, which share the same trace source.
    /// </summary>
    public enum PipeTransportTraceEvent
    {
        PipeSecurityHelperErrorValidatingClient = 100,
        PipeSecurityHelperErrorValidatingServer,
        PipeSecurityHelperOperationCanceledExceptionEncountered,
        PipeSecurityHelperIOExceptionEncountered,
        PipeSecurityHelperUnhandledExceptionEncountered,
        PipeSecurityHelperValidateProcessError,
        PipeSecurityHelperAuthenticateFailure,
        PipeSecurityHelperSignFailure,
        PipeSecurityHelperSignAndEncryptFailure,
        PipeSecurityHelperClientAuthUnknownTransportSecurity
    }
}
