/*
 * Runs an action on a named thread with stop, abort and join control, raising ExceptionCaught for
 * exceptions.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IThreadHelper
    {
        bool ThreadAborting { get; }
        string ThreadName { get; set; }
        void StartThread(Action action);
        void StopThread();
        void AbortThread();
        void Join();
        event EventHandler<Exception> ExceptionCaught;
    }
}
