using DCF.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    ///     Defines a manager event.
    /// </summary>
    public delegate void TrustedDeviceManagerEventHandler(object sender, TrustedDeviceManagerEventArgs args);

    /// <summary>
    /// Defines a set of values to indicate the type of events that can be raised by managers.
    /// </summary>
    public enum TrustedDeviceManagerEventType
    {
        /// <summary>
        /// Values are implicit, counting from 0 in this order, so a default value means
        /// PluginsStarted and new members belong at the end to keep existing numbers.
        /// </summary>
        PluginsStarted,
        PluginsStopped,
        PluginLoadStarted,
        PluginStarted,
        PluginStopped,
        PluginStartFailed,
        PluginStartTimeout,
        PluginInvalid,
        PluginStopFailed,
    }
}
