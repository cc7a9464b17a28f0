// Stands in for the agent host's plug-in manager (IPluginManager). Plug-ins are registered either as
// loaded in this process or as hosted by a sub-agent (by the sub-agent's id); a sub-agent's plug-ins
// are found (with PluginResolution.AllAgents) once it has been started, which raises PluginsStarted.
// The sub-agents are not separate processes here.
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Interfaces;

namespace Stubs.AgentHost
{
    public sealed class InProcessPluginManager : IPluginManager
    {
        private readonly object _sync = new object();
        private readonly List<IFrameworkPlugin> _local = new List<IFrameworkPlugin>();
        private readonly Dictionary<Guid, IFrameworkPlugin[]> _subAgents = new Dictionary<Guid, IFrameworkPlugin[]>();
        private readonly HashSet<Guid> _started = new HashSet<Guid>();

        public event EventHandler<PluginsStartedEventArgs> PluginsStarted;

        /// <summary>A plug-in loaded in this process.</summary>
        public void Add(IFrameworkPlugin plugin)
        {
            lock (_sync)
            {
                _local.Add(plugin);
            }
        }

        /// <summary>A sub-agent and the plug-ins it hosts; not running until StartSubAgent.</summary>
        public void AddSubAgent(Guid subAgentId, params IFrameworkPlugin[] plugins)
        {
            lock (_sync)
            {
                _subAgents[subAgentId] = plugins;
            }
        }

        /// <summary>Starts a registered sub-agent and tells the subscribers which plug-ins started.</summary>
        public void StartSubAgent(Guid subAgentId)
        {
            IFrameworkPlugin[] plugins;
            lock (_sync)
            {
                if (!_subAgents.TryGetValue(subAgentId, out plugins))
                {
                    throw new InvalidOperationException($"No sub-agent {subAgentId} is registered with the host.");
                }
                if (!_started.Add(subAgentId))
                {
                    return;
                }
            }
            PluginsStarted?.Invoke(this, new PluginsStartedEventArgs(plugins));
        }

        public IFrameworkPlugin FindPluginByType(Type pluginType, PluginResolution resolution)
        {
            lock (_sync)
            {
                IEnumerable<IFrameworkPlugin> plugins = _local;
                if (resolution == PluginResolution.AllAgents)
                {
                    plugins = plugins.Concat(_started.SelectMany(id => _subAgents[id]));
                }
                return plugins.FirstOrDefault(pluginType.IsInstanceOfType);
            }
        }
    }
}
