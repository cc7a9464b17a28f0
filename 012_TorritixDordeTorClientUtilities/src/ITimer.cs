using System;
using System.ComponentModel;
using System.Timers;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// A System.Timers timer behind an interface (SaTimer). Declared here so that SaTimer binds to
    /// it rather than to System.Threading.ITimer.
    /// </summary>
    public interface ITimer : IDisposable
    {
        bool AutoReset { get; set; }

        double Interval { get; set; }

        event ElapsedEventHandler Elapsed;

        ISynchronizeInvoke SynchronizingObject { get; set; }

        bool Enabled { get; set; }

        void Close();

        void Start();

        void Stop();
    }
}
