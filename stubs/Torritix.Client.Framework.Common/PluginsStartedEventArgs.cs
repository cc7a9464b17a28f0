// Stands in for Torritix.Client.Framework.Common.PluginsStartedEventArgs, what IPluginManager.PluginsStarted carries.
using System;
using System.Collections.Generic;

namespace Torritix.Client.Framework.Common
{
    public class PluginsStartedEventArgs : EventArgs
    {
        public PluginsStartedEventArgs(IEnumerable<IFrameworkPlugin> changedPlugins)
        {
            ChangedPlugins = changedPlugins;
        }

        /// <summary>The plug-ins that have just started.</summary>
        public IEnumerable<IFrameworkPlugin> ChangedPlugins { get; }
    }
}
