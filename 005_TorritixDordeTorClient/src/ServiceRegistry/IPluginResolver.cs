using System;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Interfaces;
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.ServiceRegistry
{
    /// <summary>
    /// Encapsulates API definition related to plugin registry
    /// </summary>
    public interface IPluginResolver
    {
        /// <summary>
        /// This method gets internal plugin registered with sa agent
        /// </summary>
        /// <param name="agent"></param>
        /// <param name="requestedPluginType"></param>
        /// <returns></returns>
        IFrameworkPlugin GetInternalPlugin(IAgent agent, Type requestedPluginType);

        /// <summary>
        /// This method gets external plugin registered with sa agent / crm
        /// </summary>
        /// <param name="agent"></param>
        /// <param name="requestedPluginType"></param>
        /// <param name="sourceServiceType"></param>
        /// <returns></returns>
        IFrameworkPlugin GetExternalPlugin(IAgent agent, Type requestedPluginType, EServiceType sourceServiceType = EServiceType.Sac);
    }
}
