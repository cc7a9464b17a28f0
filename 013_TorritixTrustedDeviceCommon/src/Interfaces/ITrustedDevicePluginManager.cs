/*
 * Receives plugin status reports, stops all plugins, and schedules an action after a delay.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ITrustedDevicePluginManager
    {
        void ReportPluginStatus(IPluginBase plugin);
        void StopAllPlugins();
        void SetDelayedStartup(TimeSpan timeSpan, Action delayedStartupAction);
    }
}
