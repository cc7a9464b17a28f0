/*
 * Disposable interface over a process module's name, file path, memory layout and version info.
 * ProcessHelper reads FileName from it.
 */
using System;
using System.Diagnostics;

namespace Torritix.RPC.Transport.Wrappers
{
    public interface IProcessModuleWrapper : IDisposable
    {
        string ModuleName { get; }
        string FileName { get; }
        IntPtr BaseAddress { get; }
        int ModuleMemorySize { get; }
        IntPtr EntryPointAddress { get; }
        FileVersionInfo FileVersionInfo { get; }
    }
}
