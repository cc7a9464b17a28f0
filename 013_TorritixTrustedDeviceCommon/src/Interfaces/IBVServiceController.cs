/*
 * Interface mirroring members of System.ServiceProcess.ServiceController, so callers can start,
 * stop, refresh and wait on a service through a substitutable, disposable object.
 */
using System;
using System.ServiceProcess;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Wrapper around a Windows service controller
    /// </summary>
    public interface IBVServiceController : IDisposable
    {
        /// <summary>
        /// Returns further wrappers, not raw ServiceController objects.
        /// </summary>
        IBVServiceController[] GetDevices();
        string ServiceName { get; }
        void Refresh();
        ServiceControllerStatus Status { get; }
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
        void Start();
        void Continue();
        void Stop();
    }
}
