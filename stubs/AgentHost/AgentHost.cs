// Stands in for the agent host program that loads this code's plug-ins (Torritix.Client.Framework's
// IAgent): an in-process host that holds the plug-ins registered with it, those loaded in this process
// and those of its sub-agents, and the dynamic values its plug-ins share by name.
using System.Collections.Concurrent;
using Torritix.Client.Framework.Interfaces;

namespace Stubs.AgentHost
{
    public sealed class AgentHost : IAgent
    {
        private readonly ConcurrentDictionary<string, object> _dynamicValues = new ConcurrentDictionary<string, object>();

        /// <summary>The host's plug-ins; register them here.</summary>
        public InProcessPluginManager Plugins { get; } = new InProcessPluginManager();

        public IPluginManager PluginManager => Plugins;

        /// <summary>The stand-in keeps no state derived from its plug-ins' states, so there is nothing to refresh.</summary>
        public void NotifyPluginStateChanged()
        {
        }

        public object DynamicValueGet(string name) => _dynamicValues.TryGetValue(name, out object value) ? value : null;

        public void DynamicValueSet(string name, object value) => _dynamicValues[name] = value;
    }
}
