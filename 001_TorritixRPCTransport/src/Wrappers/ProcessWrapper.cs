/*
 * Forwards each IProcessWrapper member to a wrapped Process and builds module wrappers through the
 * injected ProcessModuleWrapperFactory. It re-raises the process's Exited event with itself as
 * sender. Disposing it unhooks that handler, disposes the Process and clears the reference.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Torritix.RPC.Transport.Wrappers
{
    [ExcludeFromCodeCoverage]
    public class ProcessWrapper : IProcessWrapper
    {
        private readonly ProcessModuleWrapperFactory _processModuleWrapperFactory;
        private bool _disposedValue;
        private Process _process;

        public ProcessWrapper(Process process, ProcessModuleWrapperFactory processModuleWrapperFactory)
        {
            Microsoft.Requires.NotNull(process , nameof(process));
            Microsoft.Requires.NotNull(processModuleWrapperFactory , nameof(processModuleWrapperFactory));

            _process = process;
            _processModuleWrapperFactory = processModuleWrapperFactory;
            // Subscribed here and removed in Dispose, so after disposal the Process no longer
            // holds a delegate to this wrapper.
            _process.Exited += ProcessOnExited;
        }

        public Process RealProcess => _process;

        public event EventHandler Exited;

        public int Id => _process.Id;

        public int SessionId => _process.SessionId;

        public bool HasExited => _process.HasExited;

        public int ExitCode => _process.ExitCode;

        public bool Start()
        {
            return _process.Start();
        }

        public void Kill()
        {
            _process.Kill();
        }

        public bool WaitForExit(int millisecond)
        {
            return _process.WaitForExit(millisecond);
        }

        public void Refresh()
        {
            _process.Refresh();
        }

        public IntPtr Handle => _process.Handle;

        /// <summary>
        /// Each read calls the factory anew, passing this wrapper, so reading MainModule twice
        /// makes two factory calls.
        /// </summary>
        public IProcessModuleWrapper MainModule => _processModuleWrapperFactory.CreateMainModule(this);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ProcessOnExited(object sender, EventArgs e)
        {
            // The sender becomes the wrapper rather than the Process, so subscribers receive the
            // object they hooked.
            Exited?.Invoke(this, e);
        }

        protected virtual void Dispose(bool disposing)
        {
            // _disposedValue turns repeated Dispose calls into no-ops. After disposal _process is
            // null, so forwarding members such as Id throw NullReferenceException.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_process != null)
                    {
                        _process.Exited -= ProcessOnExited;
                        _process.Dispose();
                        _process = null;
                    }
                }

                _disposedValue = true;
            }
        }
    }
}
