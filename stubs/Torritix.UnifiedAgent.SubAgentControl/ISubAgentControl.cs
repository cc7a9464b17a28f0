// Stands in for Torritix.UnifiedAgent.SubAgentControl.Interfaces.ISubAgentControl, the host's plug-in
// that starts a sub-agent by its id. Stubs.AgentHost.SubAgentControl is a small one.
using System;
using System.Threading.Tasks;
using Torritix.Client.Framework.Common;

namespace Torritix.UnifiedAgent.SubAgentControl.Interfaces
{
    public interface ISubAgentControl : IFrameworkPlugin
    {
        Task StartSubAgentAsync(Guid subAgentId);
    }
}
