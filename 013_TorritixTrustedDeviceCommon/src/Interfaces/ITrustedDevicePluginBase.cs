using System;
using System.Threading;
using DCF.Common;
using Torritix.Client.Framework.Interfaces;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Describes the interface that all Trusted Device plugin services must implement.  Every plugin MUST inherit
    /// this interface and ALL of it's methods MUST be overridden by the plugin service.
    /// </summary>
    /// <! --Not Injectable -->
    public interface ITrustedDevicePluginBase : IFrameworkPlugin, IDataProvider
    {
        #region Properties

        /// <summary>
        /// Specifies the Guid that corresponds to this plugin service instance.
        /// </summary>
        Guid PluginGuid { get; set; }

        /// <summary>
        /// Get the current manager state for plugin
        /// </summary>
        ManagerState Status { get; }

        /// <summary>
        /// Gets/Sets whether the plugin should be disabled when a fault occurs.
        /// </summary>
        bool IsPluginDisabled { get; set; }

        /// <summary>
        /// Get the Torritix agent
        /// </summary>
        IAgent Agent { get; }

        /// <summary>
        /// Get the time interval to delay the  plugin startup 
        /// </summary>
        TimeSpan StartupDelay { get; }

        /// <summary>
        /// Get the IPrimaryAction instance
        /// </summary>
        IPrimaryAction PrimaryAction { get; }

        /// <summary>
        /// Gets or Sets the log helper instance
        /// </summary>
        ILogHelper LogHelper { get; set; }

        /// <summary>
        /// Gets whether this plugin has been fully initialized.
        /// </summary>
        bool IsPluginInitialized { get; }

        /// <summary>
        /// Gets whether this plugin has fully stopped.
        /// </summary>
        bool IsPluginStopped { get; }

        /// <summary>
        /// Gets the Cancellation token source used when the plugin starts
        /// </summary>
        CancellationTokenSource CancelTokenSource { get; }
            
        /// <summary>
        /// Gets the CancellationToken being observerd by the plugin during PluginStarted and
        /// any cancellable plugin operations.   This token is cancelled when the PluginStop
        /// message is received or if the plugin is explicitly cancelled via CancelTokenSource.Cancel()
        /// </summary>
        CancellationToken PluginShutdownCancelToken { get; }

        /// <summary>
        /// Gets/Sets the plugin start timeout in seconds
        /// </summary>
        int PluginStartTimeout { get; set; }
        /// <summary>
        /// Gets/Sets the plugin stop timeout in seconds
        /// </summary>
        int PluginStopTimeout { get; set; }

        /// <summary>
        /// Gets/Sets the internal plugin fault occurrence count.
        /// </summary>
        int PluginFaultCounter { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Called to Start the plugin
        /// </summary>
        void StartPlugin();

        /// <summary>
        /// Called to stop the plugin
        /// </summary>
        void StopPlugin();
        
        /// <summary>
        /// Called to after a delayed startup notification is recevied from the plugin's manager.
        /// </summary>
        /// <param name="cancellationToken"></param>
        void DelayedStartupNotification(CancellationToken cancellationToken);

        /// <summary>
        /// Sets the delayed startup timespan on Plugin
        /// </summary>
        /// <param name="timeSpan"></param>
        void SetDelayedStartNotification(TimeSpan timeSpan);

        /// <summary>
        /// Sets the cancellation token
        /// </summary>
        void SetCancellation();

        /// <summary>
        /// Sets the Manager registered
        /// </summary>
        void SetTdpmRegistered();

        /// <summary>
        /// Calls the PluginInitialize() method block the calling thread until the plugin has completed initializing.
        /// </summary>
        void InitializePlugin();

        #endregion  
    }
}
