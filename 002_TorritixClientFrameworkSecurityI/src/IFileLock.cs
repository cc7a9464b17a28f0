/*
 * Locks a file path, exposing its handle and lock state; Lock optionally takes access and share
 * modes.
 */
using Microsoft.Win32.SafeHandles;
using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IFileLock : IDisposable
    {
        string Filepath { get; }
        SafeFileHandle FileHandle { get; }
        bool Locked { get; }

        void Lock();
        void Lock(IFileLockOptions lockOptions);
        void Unlock();
    }
}
