// Stands in for Torritix.Client.Framework.Interfaces.IAgent, the agent host that loads the plug-ins;
// the members this code calls. Stubs.AgentHost.AgentHost is a small in-process host behind it.
namespace Torritix.Client.Framework.Interfaces
{
    public interface IAgent
    {
        /// <summary>Tells the host that a plug-in's state has changed.</summary>
        void NotifyPluginStateChanged();

        /// <summary>The host's plug-ins: those of this process and those of its sub-agents.</summary>
        IPluginManager PluginManager { get; }

        /// <summary>A value the host keeps by name for its plug-ins; null when none is set.</summary>
        object DynamicValueGet(string name);

        void DynamicValueSet(string name, object value);
    }
}
