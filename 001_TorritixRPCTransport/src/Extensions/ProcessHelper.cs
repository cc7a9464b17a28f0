/*
 * Finds the process behind a named pipe connection and the executable path of a process.
 * GetProcessPathName opens a process by id through ProcessWrapperFactory, refreshes it, and asks
 * GetProcessName for its full image path. GetProcessName first calls QueryFullProcessImageName on
 * the process handle. If that fails, it falls back to the main module's file name and accepts it
 * only when it ends in .exe. The four pipe methods ask Windows for the process id at the client or
 * server end of a connected pipe handle, and hold a reference on the SafePipeHandle while the raw
 * handle is in native use. Every method checks the cancellation token before native work, traces
 * failures to the optional TraceSource with a TraceSourceErrorEventId, and rethrows each caught
 * exception unchanged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Torritix.RPC.Transport.Exceptions;
using Torritix.RPC.Transport.Helpers;
using Microsoft;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using Torritix.RPC.Transport.Wrappers;

namespace Torritix.RPC.Transport.Extensions
{
    /// <summary>
    /// Holds no state, so each call depends only on its arguments. Any traceSource argument may be
    /// null, because every trace goes through the null-conditional operator.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Returns the full image path, or an empty string when neither the native query nor an
        /// .exe main-module file name yields one. Throws ArgumentNullException for a null process.
        /// </summary>
        public static string GetProcessName(this IProcessWrapper process, CancellationToken cancellationToken, TraceSource traceSource)
        {
            try
            {
                // The check sits inside the try so the matching catch traces the
                // ArgumentNullException before rethrowing it.
                if (process == null)
                {
                    throw new ArgumentNullException(nameof(process));
                }

                cancellationToken.ThrowIfCancellationRequested();
                var sb = new StringBuilder(2048);
                // The size is counted in characters and goes in as the buffer length, 2048 + 1 =
                // 2049. On success the native call rewrites it to the number of characters it
                // wrote.
                var size = sb.Capacity + 1;

                // Flag 0 asks for the Win32 path form, such as a drive-letter path, rather than
                // the native device form.
                if (SafeNativeMethods.QueryFullProcessImageName(process.Handle, 0, sb, ref size))
                {
                    traceSource?.TraceEvent(TraceEventType.Information, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetProcessName)} - Found process name via PInvoke - {sb}");
                    return sb.ToString();
                }

                // Read straight after the failed call, before any tracing could overwrite it. This
                // works because the import sets SetLastError = true.
                var nativeErrorCode = Marshal.GetLastWin32Error();
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetProcessName)} - Unable to get process name via PInvoke returning Empty - {nativeErrorCode}");
                
                var fileName = string.Empty;
                // When MainModule is null, fileName stays empty. The extension check below then
                // fails and the method returns an empty string.
                if (process.MainModule != null)
                {
                    fileName = process.MainModule.FileName;
                }
                // Only a case-insensitive .exe extension passes. For example, "C:\App\Tool.EXE" is
                // returned, while "C:\App\tool.dll" or an empty name falls through to
                // string.Empty.
                if (string.Equals(Path.GetExtension(fileName), ".exe", StringComparison.OrdinalIgnoreCase))
                {
                    traceSource?.TraceEvent(TraceEventType.Information, (int)TraceSourceErrorEventId.NoException, "GetProcessName - Using process FileName " + fileName);
                    return fileName;
                }
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException, "GetProcessName - FileName returned a non-exe filename " + fileName);

                return string.Empty;
            }
            catch (OperationCanceledException)
            {
                // These catch blocks only add a trace event; the caller receives the original
                // exception.
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException, "OperationCanceledException occurred in GetProcessName");
                throw;
            }
            catch (ArgumentNullException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.ArgumentNullException, "ArgumentNullException occurred in GetProcessName");
                throw;
            }
            catch (Exception)
            {
                // Any other failure, such as one raised while reading the handle or the main
                // module, is traced with the generic Exception id and rethrown.
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"GetProcessName - Exception searching for MainModule via FileName");
                throw;
            }
        }

        /// <summary>
        /// Returns the image path of processId. It returns null when the path is blank or when the
        /// opened process reports a different id. processWrapperFactory must be non-null.
        /// </summary>
        public static string GetProcessPathName(int processId, ProcessWrapperFactory processWrapperFactory, CancellationToken cancellationToken, TraceSource traceSource)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Process.GetProcessById throws ArgumentException when no process runs with that
                // id. The ArgumentException catch below traces it together with the id.
                var process = processWrapperFactory.GetProcessById(processId);
                // The using block disposes the wrapper on every exit: both null returns, the
                // success return and thrown exceptions.
                using (process)
                {
                    // Refresh discards cached process information before the handle and module are
                    // read.
                    process.Refresh();
                    var processPathName = GetProcessName(process, cancellationToken, traceSource);
                    // GetProcessName reports failure as an empty string, which is turned into null
                    // here, so callers only need to check for null.
                    if (string.IsNullOrWhiteSpace(processPathName))
                    {
                        traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException, "GetProcessPathName - Process path name was null or whitespace");
                        return null;
                    }
                    // The path is returned only when the opened process reports the same id that
                    // was requested.
                    if (process.Id == processId)
                    {
                        return processPathName;
                    }
                    
                    traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException, "GetProcessPathName - Process Id does not match the process Id that was provided over the pipe");
                    return null;
                }
            }
            catch (OperationCanceledException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int) TraceSourceErrorEventId.OperationCanceledException , "OperationCanceledException occurred in GetProcessPathName");
                throw;
            }
            catch (ArgumentException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int) TraceSourceErrorEventId.ArgumentException , $"ArgumentException occurred in {nameof(GetProcessPathName)} - Process id {processId}");
                throw;
            }
            catch (Exception)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"Exception occurred while validating process in GetProcessPathName");
                throw;
            }
        }

        /// <summary>
        /// Returns the id of the server process as seen from the client end of the pipe.
        /// Requires.NotNull rejects a null stream, and that exception is traced by the generic
        /// catch. InvalidProcessIdException is thrown when no handle reference can be taken or the
        /// native call fails.
        /// </summary>
        public static int GetPipeServerProcessID_PipeClient(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken, TraceSource traceSource) 
        {
            // DangerousAddRef sets this flag only when it actually took a reference. If AddRef
            // throws, for example on a closed handle, the flag stays false and the finally block
            // releases nothing.
            var stillReferencedClient = false;
            try
            {
                Requires.NotNull(originalClientStream, nameof(originalClientStream));
                cancellationToken.ThrowIfCancellationRequested();
                // The added reference stops the handle from being closed while its raw IntPtr is
                // passed to native code.
                originalClientStream.SafePipeHandle.DangerousAddRef(ref stillReferencedClient);

                if (stillReferencedClient)
                {
                    // The raw handle from DangerousGetHandle is valid only while the reference
                    // taken above is held.
                    var success = SafeNativeMethods.GetNamedPipeServerProcessId(originalClientStream.SafePipeHandle.DangerousGetHandle(), out var serverPid);

                    // The error code is captured right after the call, before tracing runs, but it
                    // is used only when the call failed.
                    var nativeErrorCode = Marshal.GetLastWin32Error();

                    if (success)
                    {
                        // The unsigned native id is narrowed to int for callers.
                        return (int) serverPid;
                    }
                    traceSource?.TraceEvent(TraceEventType.Error , (int)TraceSourceErrorEventId.NoException ,
                        $"{nameof(GetPipeServerProcessID_PipeClient)} - Could not retrieve the named pipe server process id - " + $"Error: {nativeErrorCode}");
                    // Thrown inside the try, so the InvalidProcessIdException catch traces it a
                    // second time before rethrowing. One failure therefore produces two trace
                    // events.
                    throw new InvalidProcessIdException("Could not retrieve a named pipe process Id");
                }

                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetPipeServerProcessID_PipeClient)} - Could not get ref");
                // Reached only when DangerousAddRef returned without taking a reference.
                throw new InvalidProcessIdException("Could not get ref of a pipe handle");
            }
            catch (OperationCanceledException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException , $"{nameof(OperationCanceledException)} occurred in {nameof(GetPipeServerProcessID_PipeClient)}");
                throw;
            }
            catch (InvalidProcessIdException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.InvalidProcessIdException, $"{nameof(InvalidProcessIdException)} occurred in {nameof(GetPipeServerProcessID_PipeClient)}");
                throw;
            }
            catch(Exception)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"{nameof(Exception)} occurred in {nameof(GetPipeServerProcessID_PipeClient)}");
                throw;
            }
            finally
            {
                // Releases exactly once for each successful AddRef, whether the method returned or
                // threw.
                if (stillReferencedClient)
                {
                    originalClientStream.SafePipeHandle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Gives the server the process id of the connected client, which can then be passed to
        /// GetProcessPathName. It uses the same reference, native call and trace pattern as
        /// GetPipeServerProcessID_PipeClient.
        /// </summary>
        public static int GetPipeClientProcessID_PipeServer(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken, TraceSource traceSource)
        {
            var stillReferencedServer = false;
            try
            {
                Requires.NotNull(originalServerStream, nameof(originalServerStream));
                cancellationToken.ThrowIfCancellationRequested();
                originalServerStream.SafePipeHandle.DangerousAddRef(ref stillReferencedServer);

                if (stillReferencedServer)
                {
                    // The raw handle is used only while the reference taken above is held.
                    var success = SafeNativeMethods.GetNamedPipeClientProcessId(originalServerStream.SafePipeHandle.DangerousGetHandle(), out var clientPid);

                    var nativeErrorCode = Marshal.GetLastWin32Error();

                    if (success)
                    {
                        return (int) clientPid;
                    }
                    traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetPipeClientProcessID_PipeServer)} - Could not retrieve the named pipe client process id - " + $"Error: {nativeErrorCode}");
                    throw new InvalidProcessIdException("Could not retrieve a named pipe process Id");
                }

                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetPipeClientProcessID_PipeServer)} - Could not get ref");
                throw new InvalidProcessIdException("Could not get ref of a pipe handle");
            }
            catch (OperationCanceledException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException, $"{nameof(OperationCanceledException)} occurred in {nameof(GetPipeClientProcessID_PipeServer)}");
                throw;
            }
            catch (InvalidProcessIdException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.InvalidProcessIdException, $"{nameof(InvalidProcessIdException)} occurred in {nameof(GetPipeClientProcessID_PipeServer)}");
                throw;
            }
            catch(Exception)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"{nameof(Exception)} occurred in {nameof(GetPipeClientProcessID_PipeServer)}");
                throw;
            }
            finally
            {
                if (stillReferencedServer)
                {
                    originalServerStream.SafePipeHandle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Asks for the server process id while holding the server end of the pipe. It uses the
        /// same reference and failure handling as the other pipe-id methods.
        /// </summary>
        public static int GetPipeServerProcessID_PipeServer(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken, TraceSource traceSource)
        {
            var stillReferencedServer = false;
            try
            {
                Requires.NotNull(originalServerStream, nameof(originalServerStream));
                cancellationToken.ThrowIfCancellationRequested();
                originalServerStream.SafePipeHandle.DangerousAddRef(ref stillReferencedServer);

                if (stillReferencedServer)
                {
                    // The raw handle is used only while the reference taken above is held.
                    var success = SafeNativeMethods.GetNamedPipeServerProcessId(originalServerStream.SafePipeHandle.DangerousGetHandle(), out var serverPid);

                    var nativeErrorCode = Marshal.GetLastWin32Error();

                    if (success)
                    {
                        return (int) serverPid;
                    }
                    traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException, $"{nameof(GetPipeServerProcessID_PipeServer)} - Could not retrieve the named pipe server process id - " + $"Error: {nativeErrorCode}");
                    throw new InvalidProcessIdException("Could not retrieve a named pipe process Id");
                }

                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetPipeServerProcessID_PipeServer)} - Could not get ref");
                throw new InvalidProcessIdException("Could not get ref of a pipe handle");
            }
            catch (OperationCanceledException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException , $"{nameof(OperationCanceledException)} occurred in {nameof(GetPipeServerProcessID_PipeServer)}");
                throw;
            }
            catch (InvalidProcessIdException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.InvalidProcessIdException, $"{nameof(InvalidProcessIdException)} occurred in {nameof(GetPipeServerProcessID_PipeServer)}");
                throw;
            }
            catch(Exception)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"{nameof(Exception)} occurred in {nameof(GetPipeServerProcessID_PipeServer)}");
                throw;
            }
            finally
            {
                if (stillReferencedServer)
                {
                    originalServerStream.SafePipeHandle.DangerousRelease();
                }
            }
        }

        /// <summary>
        /// Asks for the client process id while holding the client end. It follows the same
        /// reference, release and double-trace pattern on failure.
        /// </summary>
        public static int GetPipeClientProcessID_PipeClient(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken, TraceSource traceSource)
        {
            var stillReferencedClient = false;
            try
            {
                Requires.NotNull(originalClientStream, nameof(originalClientStream));
                cancellationToken.ThrowIfCancellationRequested();
                originalClientStream.SafePipeHandle.DangerousAddRef(ref stillReferencedClient);

                if (stillReferencedClient)
                {
                    // The raw handle is used only while the reference taken above is held.
                    var success = SafeNativeMethods.GetNamedPipeClientProcessId(originalClientStream.SafePipeHandle.DangerousGetHandle(), out var clientPid);

                    var nativeErrorCode = Marshal.GetLastWin32Error();

                    if (success)
                    {
                        return (int) clientPid;
                    }
                    traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException,$"{nameof(GetPipeClientProcessID_PipeClient)} - Could not retrieve the named pipe client process id - " + $"Error: {nativeErrorCode}");
                    throw new InvalidProcessIdException("Could not retrieve a named pipe process Id");
                }

                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.NoException , $"{nameof(GetPipeClientProcessID_PipeClient)} - Could not get ref");
                throw new InvalidProcessIdException("Could not get ref of a pipe handle");
            }
            catch (OperationCanceledException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.OperationCanceledException , $"{nameof(OperationCanceledException)} occurred in {nameof(GetPipeClientProcessID_PipeClient)}");
                throw;
            }
            catch (InvalidProcessIdException)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.InvalidProcessIdException, $"{nameof(InvalidProcessIdException)} occurred in {nameof(GetPipeClientProcessID_PipeClient)}");
                throw;
            }
            catch (Exception)
            {
                traceSource?.TraceEvent(TraceEventType.Error, (int)TraceSourceErrorEventId.Exception , $"{nameof(Exception)} occurred in {nameof(GetPipeClientProcessID_PipeClient)}");
                throw;
            }
            finally
            {
                if (stillReferencedClient)
                {
                    originalClientStream.SafePipeHandle.DangerousRelease();
                }
            }
        }
    }
}
