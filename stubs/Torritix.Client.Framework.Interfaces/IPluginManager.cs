// Stands in for the agent host's plug-in manager (IAgent.PluginManager): the members this code calls.
using System;
using Torritix.Client.Framework.Common;

namespace Torritix.Client.Framework.Interfaces
{
    public interface IPluginManager
    {
        /// <summary>A plug-in of the given type (class or interface) that the host holds where the
        /// resolution says to look; null when there is none.</summary>
        IFrameworkPlugin FindPluginByType(Type pluginType, PluginResolution resolution);

        /// <summary>Raised with the plug-ins that have started, as a sub-agent brings them up.</summary>
        event EventHandler<PluginsStartedEventArgs> PluginsStarted;
    }
}
