/*
 * Debug variant of PipeSecurityHelper whose process validation ignores the process and returns the
 * settable ValidOrInvalid flag. The flag starts true, so every connecting process passes until a
 * caller sets it false. Each decision is traced and only cancellation is checked. The process id
 * is used only in the trace message, and the pipeTransportContext reference is not touched.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using Torritix.RPC.Transport.Extensions;
using Torritix.RPC.Transport.Helpers;
using Torritix.RPC.Transport.Interfaces;
using Torritix.RPC.Transport.Wrappers;

namespace Torritix.RPC.Transport.Security
{
    [ExcludeFromCodeCoverage]
    public class DebugPipeSecurityHelper : PipeSecurityHelper
    {
        private readonly TraceSource _traceSource;
        public bool ValidOrInvalid { get; set; }

        public DebugPipeSecurityHelper(IPipeSecuritySettings pipeSecuritySettings, TraceSource traceSource = null, 
            ProcessWrapperFactory processWrapperFactory = null) : base(pipeSecuritySettings, traceSource, processWrapperFactory)
        {
            // When no trace source is given, a default source named "PipeServer" is used. The same
            // value is also handed to the base constructor's null argument path.
            _traceSource = traceSource ?? (_traceSource = DefaultTraceSource.Default("PipeServer"));
            ValidOrInvalid = true;
        }

        /// <summary>
        /// pipeTransportContext is passed by ref but left as it came in. The result depends only on
        /// ValidOrInvalid, for example false after a caller sets it so.
        /// </summary>
        public override bool ValidateProcess(int processId, CancellationToken cancellationToken,
            ref PipeTransportContext pipeTransportContext)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                var debugMsg = (!ValidOrInvalid)
                    ? $"{nameof(ValidateProcess)} - Process {processId} invalid"
                    : $"{nameof(ValidateProcess)} - Process {processId} valid";

                _traceSource?.TraceEvent(TraceEventType.Information, (int)TraceSourceErrorEventId.NoException, $"DebugPipeVerifier - {debugMsg}");
                return ValidOrInvalid;
            }
            catch (OperationCanceledException)
            {
                // Only cancellation is caught and traced here; any other exception passes to the
                // caller untouched.
                _traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException , $"DebugPipeVerifier - {nameof(ValidateProcess)} - {nameof(OperationCanceledException)} occured");
                throw;
            }
        }
    }
}
