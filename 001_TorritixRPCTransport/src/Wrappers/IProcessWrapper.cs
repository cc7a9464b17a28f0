/*
 * Disposable interface over System.Diagnostics.Process. ProcessHelper uses its handle, id, Refresh
 * and MainModule, and RealProcess exposes the wrapped Process itself.
 */
using System;
using System.Diagnostics;

namespace Torritix.RPC.Transport.Wrappers
{
    public interface IProcessWrapper : IDisposable
    {
        event EventHandler Exited;
        Process RealProcess { get; }
        int Id { get; }
        int SessionId { get; }
        bool HasExited { get; }
        int ExitCode { get; }

        bool Start();

        void Kill();

        bool WaitForExit(int millisecond);

        void Refresh();

        IProcessModuleWrapper MainModule { get; }
        IntPtr Handle { get; }
    }
}
