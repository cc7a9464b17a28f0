// Stands in for the host's ISubAgentControl plug-in: starts a sub-agent registered with the stand-in
// host's plug-in manager, by its id. It runs as long as the host does.
using System;
using System.Threading.Tasks;
using Torritix.Client.Framework.Common.PluginConditions;
using Torritix.UnifiedAgent.SubAgentControl.Interfaces;

namespace Stubs.AgentHost
{
    public sealed class SubAgentControl : ISubAgentControl, IFrameworkPluginConditionNotification
    {
        private readonly InProcessPluginManager _plugins;

        public SubAgentControl(InProcessPluginManager plugins)
        {
            _plugins = plugins;
        }

        public Task StartSubAgentAsync(Guid subAgentId)
        {
            _plugins.StartSubAgent(subAgentId);
            return Task.CompletedTask;
        }

        public Task<PluginCondition> CurrentConditionAsync() => Task.FromResult<PluginCondition>(new PluginRunningCondition());
    }
}
