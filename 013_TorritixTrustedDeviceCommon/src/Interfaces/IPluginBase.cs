/*
 * Declares the plugin lifecycle: initialize, start and stop with timeout values, state flags, a
 * fault counter, a disabled switch and status reported through PluginStatus.
 */
using System;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Interfaces;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPluginBase : IFrameworkPlugin, IDataProvider
    {
        Guid PluginGuid { get; set; }
        PluginStateReport PluginStatus { get; set; }
        void StartPlugin();
        void StopPlugin();
        bool IsPluginInitialized { get; set; }
        bool IsPluginStopped { get; set; }
        int PluginStartTimeout { get; set; }
        int PluginStopTimeout { get; set; }
        void NotifyTdpmPluginStatus();
        void InitializePlugin();
        int PluginFaultCounter { get; set; }
        bool IsPluginDisabled { get; set; }
        IAgent Agent
        {
            get;
        }
        void DelayedStartupNotification();

        /// <summary>
        /// Sets the delay for the delayed startup notification declared above.
        /// </summary>
        void SetDelayedStartNotification(TimeSpan timeSpan);
    }
}
