/*
 * Wraps the system timer so each instance gets a GUID-based ID and writes a debug log line under
 * that ID on creation, start, stop and dispose. The explicitly implemented ITimer members add no
 * logic of their own and forward straight to the base timer.
 */
using Torritix.DordeTor.Client.Logger;
using System;
using System.ComponentModel;
using Timer = System.Timers.Timer;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Wrapper class around Timer object provided by system
    /// </summary>
    public class SaTimer : Timer, ITimer, IDisposable
    {
        private readonly ILogger _logger = LogManager.GetLogger(typeof(SaTimer));

        /// <summary>
        /// Unique ID for timer
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Programmatically instantiate SaTimer object
        /// </summary>
        public SaTimer() : base()
        {
            // A fresh GUID per instance lets log lines from several timers be told apart.
            Id = Guid.NewGuid().ToString();
            _logger.Debug($"Timer Created | ID : {Id}");
        }

        /// <summary>
        /// Start and Stop hide the base methods with new rather than override them, so the log line
        /// appears only when called through an SaTimer-typed reference.
        /// </summary>
        public new void Start()
        {
            _logger.Debug($"Timer {Id} has started.");
            base.Start();
        }

        public new void Stop()
        {
            _logger.Debug($"Timer {Id} has stopped.");
            base.Stop();
        }
        /// <summary>
        /// Because the class lists IDisposable again, a using block or an IDisposable reference
        /// also reaches this logging Dispose.
        /// </summary>
        public new void Dispose()
        {
            _logger.Debug($"Timer {Id} has been disposed.");
            base.Dispose();
        }

        #region ITimer members

        bool ITimer.AutoReset
        {
            get { return base.AutoReset; }
            set { base.AutoReset = value; }
        }

        double ITimer.Interval
        {
            get { return base.Interval; }
            set { base.Interval = value; }
        }

        event System.Timers.ElapsedEventHandler ITimer.Elapsed
        {
            add { base.Elapsed += value; }
            remove { base.Elapsed -= value; }
        }

        ISynchronizeInvoke ITimer.SynchronizingObject
        {
            get { return base.SynchronizingObject; }
            set { base.SynchronizingObject = value; }
        }

        bool ITimer.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        void ITimer.Close()
        {
            base.Close();
        }

        #endregion
    }
}
